/*
 * Reacts to trigger contacts. A Player contact reports a loss to GameManager. A Plane contact
 * either forces the parachute jump or enables the jump button, and then disables this trigger.
 */
using UnityEngine;
using BrireLio.GameDevKit.GameController;

public class GameOverTrap : MonoBehaviour
{
	[SerializeField]
	private ParachuteController pC;

	void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("Player"))
		{
			GameOver();
		}
		else if (gameObject.name.CompareTo("ForceJump") == 0 && col.CompareTag("Plane"))
		{
			pC.JumpFromPlane();
			gameObject.SetActive(false);
		}
		else if (col.CompareTag("Plane"))
		{
			var go = GameObject.Find("JumpText");
			if(go != null)
			{
				go.SetActive(false);
			}

			FindObjectOfType<GDK_GameController>().JumpBtnActive();
			gameObject.SetActive(false);
		}
	}

	public void GameOver()
	{
		GameManager.Instance.GameLoose(1); //int number dapat ito unique per level para madali mala-identify kung san nalagot yung player.
	}

	public void EnemyDead()
	{
		GameManager.Instance.GC.UpdateEnemyCounter(-1);
	}
}
