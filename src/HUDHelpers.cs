/*
 * UI callbacks for the HUD: toggling a button, the inventory arrows and canvas groups, switching
 * the current player's always-aim flag, and showing the first tutorial panel on level 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BrireLio.GameDevKit.GameController;

public class HUDHelpers : MonoBehaviour
{
	private bool active = false;

	private int tutCounter = 0;

	[SerializeField]
	private GameObject nextWeaponButton;
	[SerializeField]
	private GameObject arrowRight;
	[SerializeField]
	private GameObject arrowLeft;

	[SerializeField]
	private GameObject[] tutorials;

	[SerializeField]
	private Animator inventoryAnimator;
	[SerializeField]
	private vShooterManager shooterManager;

	void Start()
	{
		// Players is indexed with CurrentPlayer - 1, so CurrentPlayer is 1-based. The shooter
		// manager is read from the player object's first child.
		shooterManager = FindObjectOfType<GDK_GameController>().Players[GameManager.Instance.CurrentPlayer - 1].PlayerObject.transform.GetChild(0).GetComponent<vShooterManager>();
	}

	public void ToggleNextWeapon()
	{
		// The old flag is applied before it is flipped. With active starting false, the first call
		// hides the button and the second shows it.
		nextWeaponButton.SetActive(active);
		active = !active;
	}

	public void AimingToggle()
	{
		shooterManager.alwaysAiming = !shooterManager.alwaysAiming;
	}
	
	public void ToggleCanvasGroup(CanvasGroup cg, bool state)
	{
		if(state)
		{
			cg.alpha = 1;
		}
		else
		{
			cg.alpha = 0;
		}

		cg.blocksRaycasts = state;
		cg.interactable = state;
	}

	public void ToggleInventoryArrow()
	{
		if (arrowRight.activeSelf)
		{
			// The animator change waits 0.1 s inside the coroutine, while the arrows swap at once.
			StartCoroutine(Delay(true));
			arrowLeft.SetActive(true);
			arrowRight.SetActive(false);
		}
		else
		{
			StartCoroutine(Delay(false));
			arrowLeft.SetActive(false);
			arrowRight.SetActive(true);
		}
	}

	IEnumerator Delay(bool val)
	{
		yield return new WaitForSeconds(0.1f);
		inventoryAnimator.SetBool("Open", val);
	}

	public void Tutorial()
	{
		// tutCounter becomes 1 after the first panel, so the panel appears only once.
		if (GameManager.Instance.CurrentLevel == 1 && tutCounter == 0)
		{
			switch (tutCounter)
			{
				case 0:
					tutorials[tutCounter++].SetActive(true);
					break;
			}
		}
	}
}
