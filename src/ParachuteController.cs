/*
 * Drives the parachute descent and the handoff to the third-person player. JumpFromPlane moves the
 * current player's parachute model to the jump point and hides the plane. Update steers the
 * falling body. A landing collision calls ActivateThirdPersonPlayer, which places and enables the
 * third-person player, swaps the control groups and hides this parachute's parent.
 */
using UnityEngine;
using BrireLio.GameDevKit.GameController;

public class ParachuteController : MonoBehaviour
{
    Rigidbody rb;

    [SerializeField]
    private Transform jumpPosition;
    [SerializeField]
    private Transform plane;
	[SerializeField]
	private Transform HUD;

    [SerializeField]
	private Transform jumpBtn;

	[SerializeField]
	private Transform[] parachutePlayer;

	[SerializeField]
	private CanvasGroup parachuteControls;
	[SerializeField]
	private CanvasGroup TPSControls;

    [SerializeField]
    private float speedMult = 70f;

    private void Start()
    {
        rb = GetComponent<Rigidbody>();
		FindObjectOfType<HUDHelpers>().ToggleCanvasGroup(parachuteControls, true);
    }

    void Update()
    {
        // Vertical speed is a fixed -10. Horizontal speed is the input axis times deltaTime times
        // speedMult; for example, full tilt at 60 fps gives about 1.17 per axis.
        rb.velocity = new Vector3(Time.deltaTime * speedMult * UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("hor"), -10, Time.deltaTime * speedMult * UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("ver"));
        transform.RotateAround(transform.position, transform.up, 0.8f * UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("horT"));
    }

    public void JumpFromPlane()
    {
		parachutePlayer[GameManager.Instance.CurrentPlayer - 1].position = jumpPosition.position;
		parachutePlayer[GameManager.Instance.CurrentPlayer - 1].rotation = jumpPosition.rotation;
		parachutePlayer[GameManager.Instance.CurrentPlayer - 1].transform.parent.gameObject.SetActive(true);

		jumpBtn.gameObject.SetActive(false);
        plane.gameObject.SetActive(false);
	}

	public void ActivateThirdPersonPlayer(Transform pos)
	{
		var newPlayer = FindObjectOfType<GDK_GameController>().Players[GameManager.Instance.CurrentPlayer - 1].PlayerObject;
		newPlayer.transform.position = pos.position;
		newPlayer.transform.rotation = pos.rotation;
		newPlayer.SetActive(true);

		FindObjectOfType<GDK_GameController>().ToggleMinimap(true);

		HUD.gameObject.SetActive(true);

		var hudHelpers = FindObjectOfType<HUDHelpers>();
		hudHelpers.ToggleCanvasGroup(parachuteControls, false);
		hudHelpers.ToggleCanvasGroup(TPSControls, true);

		// Deactivating the parent also deactivates this object, which stops its Update.
		transform.parent.gameObject.SetActive(false);

		GameObject.Find("Level-1").GetComponent<GameTutorial>().enabled = true;
	}

	void OnCollisionEnter(Collision col)
	{
		// Layer 0 is Unity's Default layer. Contact with either listed layer counts as landing.
		if(col.gameObject.layer == 0 || col.gameObject.layer == 19)
		{
			ActivateThirdPersonPlayer(parachutePlayer[GameManager.Instance.CurrentPlayer - 1]);
		}
	}
}
