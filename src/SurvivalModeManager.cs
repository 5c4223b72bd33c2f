/*
 * Runs survival mode. It spawns the player at a random spawn point, fills that point's weapon
 * slots, then sends enemy waves that grow by two per cleared wave. spawnCounter is picked once and
 * indexes spawnPoint, gunsSpawnPoint and enemySpawnPoint alike, so the latter two need at least as
 * many entries as spawnPoint. waveCounter counts down on each EnemyDead call, and at zero the next
 * wave is sized and started.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ObjectSpawnPoint
{
	/// <summary>
	/// Slots for one spawn point. isUsed marks only the slots taken during a single spawn pass.
	/// </summary>
	public Available[] spawnParam;
}

[System.Serializable]
public class Available
{
	public Transform spawnPoint;
	public bool isUsed;
}

public class SurvivalModeManager : MonoBehaviour
{
	[SerializeField]
	private int spawnCounter;

	[SerializeField]
	private int waveCounter = 2;

	[SerializeField]
	private int maxEnemyCounter = 2;

	[SerializeField]
	private Transform[] spawnPoint;
	[SerializeField]
	private ObjectSpawnPoint[] enemySpawnPoint;
	[SerializeField]
	private ObjectSpawnPoint[] gunsSpawnPoint;
	[SerializeField]
	private GameObject[] weapon;
	[SerializeField]
	private GameObject[] enemy;

	[SerializeField]
	private Text instructionText;
	[SerializeField]
	private GameObject aliveImage;
	[SerializeField]
	private GameObject weaponTxt;

	[SerializeField]
	private GameObject careerCollectibles;

	void Awake()
	{
		instructionText.text = "Survive till your last breath.";
		careerCollectibles.SetActive(false);
	}

	void Start()
	{
		aliveImage.SetActive(false);
		// The int max is exclusive, so the index stays below spawnPoint.Length.
		spawnCounter = Random.Range(0, spawnPoint.Length);

		SpawnPlayer();
		StartCoroutine(Delay());
	}

	IEnumerator Delay()
	{
		yield return new WaitForSeconds(2);
		weaponTxt.SetActive(true);
		SpawnWeapons();

		// The weapon message stays up for 15 s before the first wave spawns.
		yield return new WaitForSeconds(15);
		weaponTxt.SetActive(false);
		StartCoroutine(SpawnEnemies());
	}

	void SpawnPlayer()
	{
		GameManager.Instance.GC.Players[GameManager.Instance.CurrentPlayer - 1].PlayerObject.transform.position = spawnPoint[spawnCounter].position;
		GameManager.Instance.GC.Players[GameManager.Instance.CurrentPlayer - 1].PlayerObject.transform.rotation = spawnPoint[spawnCounter].rotation;
		GameManager.Instance.GC.Players[GameManager.Instance.CurrentPlayer - 1].PlayerObject.SetActive(true);
	}

	void SpawnWeapons()
	{
		int rand = -1;

		// Random slots are retried until every slot has received one weapon, so each slot is
		// filled once, in random order.
		for(int i = 0; i < gunsSpawnPoint[spawnCounter].spawnParam.Length;)
		{
			rand = Random.Range(0, gunsSpawnPoint[spawnCounter].spawnParam.Length);

			if (!gunsSpawnPoint[spawnCounter].spawnParam[rand].isUsed)
			{
				Instantiate(weapon[Random.Range(0, weapon.Length)], gunsSpawnPoint[spawnCounter].spawnParam[rand].spawnPoint.position, Quaternion.identity);
				gunsSpawnPoint[spawnCounter].spawnParam[rand].isUsed = true;
				i++;
			}
		}

		for(int i = 0; i < gunsSpawnPoint[spawnCounter].spawnParam.Length; i++)
		{
			gunsSpawnPoint[spawnCounter].spawnParam[i].isUsed = false;
		}
	}

	public void EnemyDead()
	{
		if (--waveCounter == 0)
		{
			// Worked case: with 6 slots, waves go 2, 4, then 5 after the cap. Keeping waves below
			// the slot count lets SpawnEnemies find enough free slots.
			maxEnemyCounter += 2;

			//Max Enemy Spawn Points
			if(maxEnemyCounter > enemySpawnPoint[spawnCounter].spawnParam.Length - 1)
			{
				maxEnemyCounter = enemySpawnPoint[spawnCounter].spawnParam.Length - 1;
			}

			waveCounter = maxEnemyCounter;
			StartCoroutine(NextWave());
		}
	}

	IEnumerator NextWave()
	{
		weaponTxt.transform.GetChild(0).GetComponent<Text>().text = "Next Wave Will Commence in T minus 7 seconds.";

		weaponTxt.SetActive(true);

		yield return new WaitForSeconds(7);

		StartCoroutine(SpawnEnemies());

		weaponTxt.SetActive(false);
	}

	IEnumerator SpawnEnemies()
	{
		int startEnemiesPoint = -1;

		// Enemies go to distinct slots 0.2 s apart, each activated after its wait. Flags clear
		// only once the whole wave is placed. The wave's size is read once, because EnemyDead
		// lowers waveCounter while the wave is still spawning.
		for (int i = 0, waveSize = waveCounter; i < waveSize;)
		{
			// Slot choice retries until a free slot is drawn, so the loop ends only if at least
			// waveSize distinct slots exist.
			startEnemiesPoint = Random.Range(0, enemySpawnPoint[spawnCounter].spawnParam.Length);

			if (!enemySpawnPoint[spawnCounter].spawnParam[startEnemiesPoint].isUsed)
			{
				var spawnedEnemy = Instantiate(enemy[Random.Range(0, enemy.Length)], enemySpawnPoint[spawnCounter].spawnParam[startEnemiesPoint].spawnPoint.position, Quaternion.identity);
				enemySpawnPoint[spawnCounter].spawnParam[startEnemiesPoint].isUsed = true;
				i++;

				yield return new WaitForSeconds(0.2f);
				spawnedEnemy.SetActive(true);
			}
		}

		// Resetting the flags lets the next wave reuse every slot.
		for (int i = 0; i < enemySpawnPoint[spawnCounter].spawnParam.Length; i++)
		{
			enemySpawnPoint[spawnCounter].spawnParam[i].isUsed = false;
		}
	}
}
