/*
 * Runs a step-by-step tutorial: instructions are shown one at a time in QueueID order. While a
 * step is up, the object it points at is moved under the tutorial panel and time slows to
 * TimeScale. Pressing the button inside an instruction sets time back to 1, returns objects to
 * their original parents and, after InstructionDelay, shows the next step. After the last step, it
 * reports an objective complete to GameManager.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;
using System.Collections.Generic;

public class GameTutorial : MonoBehaviour
{
    #region Variables

    [System.Serializable]
    public class Tutorial
    {
        public int QueueID;
        public GameObject Instruction;
        public Transform TargetObject;
        [HideInInspector]
        public Transform ParentCache;
    }

    [VerticalGroup("Instructions", PaddingBottom = 5)]
    [BoxGroup("Instructions/Tutorial Instructions")]
    [ListDrawerSettings(ShowIndexLabels = false, DraggableItems = true, ShowPaging = true, NumberOfItemsPerPage = 10)]
    [OnValueChanged("SpecifyIndex")]
    [SerializeField] List<Tutorial> Instructions = new List<Tutorial>();

    /// <summary>
    /// Editor callback that numbers QueueIDs 1..n in list order whenever the list changes, so
    /// dragging entries changes the order they are shown. Example: three entries get 1, 2, 3.
    /// </summary>
    void SpecifyIndex()
    {
        if (Instructions.Count > 0)
        {
            for (int i = 0; i < Instructions.Count; i++)
            {
                Instructions[i].QueueID = i + 1;
            }
        }
    }

    [VerticalGroup("Tutorial", PaddingTop = 5, PaddingBottom =5)]
    [BoxGroup("Tutorial/Tutorial Settings")]
    [SerializeField] float InstructionDelay;
    [BoxGroup("Tutorial/Tutorial Settings")]
    [Range(0.0f,1.0f)] [SerializeField] float TimeScale;

    [VerticalGroup("UI", PaddingBottom = 5)]
    [FoldoutGroup("UI/UI Panels")]
    [SerializeField] GameObject TutorialPanel;

    /// <summary>
    /// QueueID of the step being shown: 0 before the first, equal to Instructions.Count once the
    /// last has been shown.
    /// </summary>
    int count;

    [HideInInspector]
    public Transform CacheParent;

    /// <summary>
    /// Cached so one wait object is reused. WaitForSeconds counts scaled time.
    /// </summary>
    WaitForSeconds Delay;
    #endregion

    #region Unity Methods

    void Start()
    {
        InitializeTutorial();
        QueueInstruction();
    }

    #endregion

    #region Basic Functions

    void InitializeTutorial()
    {
        TutorialPanel.SetActive(false);
        Delay = new WaitForSeconds(InstructionDelay);

        for (int i = 0; i < Instructions.Count; i++)
        {
            // Each instruction's button moves to the next step; every instruction needs a Button
            // among its children, found while the instruction is still hidden.
            Instructions[i].Instruction.GetComponentInChildren<Button>(true).onClick.AddListener(() => QueueInstruction());
            Instructions[i].Instruction.SetActive(false);
            // The original parent is recorded before any reparenting so ResetParents can put each
            // target back.
            Instructions[i].ParentCache = Instructions[i].TargetObject.transform.parent;
        }
    }

    public void QueueInstruction()
    {
        // Normal speed comes back before the delay starts, since the delay counts scaled time and
        // TimeScale may be 0.
        Time.timeScale = 1f;
        ResetParents();

        TutorialPanel.SetActive(false);

        // Example with three steps: Start shows step 1, button presses show steps 2 and 3, and the
        // press on step 3 finds count equal to 3 and reports the objective instead.
        if(count != Instructions.Count)
        {
            count++;
            StartCoroutine(ShowNextInstruction());
        }
        else if (count == Instructions.Count)
        {
            GameManager.Instance.ObjectiveComplete();
        }
    }

    IEnumerator ShowNextInstruction()
    {
        yield return Delay;

        TutorialPanel.SetActive(true);
        Time.timeScale = TimeScale;

        for (int i = 0; i < Instructions.Count; i++)
        {
            // Only the step whose QueueID matches count is shown and its target moved onto the
            // panel; all others are hidden.
            if (count == Instructions[i].QueueID)
            {
                Instructions[i].Instruction.SetActive(true);
                Instructions[i].TargetObject.SetParent(TutorialPanel.transform);
            }
            else
            {
                Instructions[i].Instruction.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Runs on every advance, including the first, when targets still sit under their original
    /// parents.
    /// </summary>
    void ResetParents()
    {
        for (int i = 0; i < Instructions.Count; i++)
        {
            Instructions[i].TargetObject.SetParent(Instructions[i].ParentCache.transform);
        }
    }
    #endregion
}
