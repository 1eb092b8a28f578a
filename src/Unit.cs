/*
 * Gives a unit a random color and, for non-player units, a UIUnit overlay that follows it and is
 * destroyed with it. Play enables movement and collision plus player or AI control; Pause disables
 * them all and zeroes velocity. Die credits lastHitUnit, which absorbs this unit's energy and
 * grows heavier and larger, then deactivates this unit.
 */
using UnityEngine;

public class Unit : MonoBehaviour {
	public Game game;

	public static readonly string aniPerfectBump = "perfectBump";
	public static readonly string aniBumpCar = "bumpCar";
	public static readonly string aniVictoryCrown = "VictoryCrown";

	public Rigidbody myRigibody;
	public Transform myTransform;
	public Animator myAnimator;
	public MeshRenderer mRender;
	public LayerMask mapMask;

	public int energyCount = 1;
	public int killCount;
	public float dieTime;
	public Unit lastHitUnit;

	public float maxSpeed = 4f;
	public bool limitSpeed = true;

	public Vector3 steering;

	public bool isPlayer;
	/// <summary>
	/// Stays null for the player, so DestroyUI and OnDisable skip it.
	/// </summary>
	UIUnit uiUnit;
	// Use this for initialization
	void Start () {
		energyCount = 1;
		killCount = 0;
		Color[] colors = new Color[]{ Color.black, Color.blue, Color.cyan, Color.gray, Color.green, Color.red, Color.yellow };
		mRender.material.color = colors [UnityEngine.Random.Range (0, colors.Length)];
		if (!isPlayer) {
			CreateUI ();
		}
	}

	void OnDestroy()
	{
		DestroyUI ();
	}

	void CreateUI()
	{
		uiUnit = Instantiate (App.app.res.uiUnit);
		uiUnit.gameObject.name = gameObject.name + "-ui";
		// Passing false keeps the prefab's local layout under the container instead of its world
		// position.
		uiUnit.transform.SetParent (App.app.ui.uiUnits.transform, false);
		uiUnit.target = transform;
	}

	void DestroyUI()
	{
		if (null != uiUnit) {
			Destroy (uiUnit.gameObject);
			uiUnit = null;
		}
	}

	void OnDisable()
	{
		if (null != uiUnit) {
			uiUnit.gameObject.SetActive (false);
		}
	}


	public bool HitTestOnMap()
	{
		Ray ray=new Ray(transform.position,Vector3.down);
		RaycastHit hit;
		// True only if a mapMask collider lies within 10 units straight below.
		return Physics.Raycast (ray, out hit, 10, mapMask);
	}

	void OnKillUnit(Unit unit)
	{
		killCount++;
		energyCount += unit.energyCount;
		myRigibody.mass = energyCount;
		// Absorbing a unit of energy 2 at energy 1 gives energy 3, mass 3 and scale 1.6.
		transform.localScale = Vector3.one * (1f + 0.2f * energyCount);
	}

	public void Die()
	{
		dieTime = Time.time;
		if (null != lastHitUnit) {
			lastHitUnit.OnKillUnit (this);
		}
		// Deactivation runs OnDisable, which hides the label without destroying it.
		this.gameObject.SetActive (false);
	}

	public void Play()
	{
		if (isPlayer) {
			GetComponent<PlayerControl> ().enabled = true;
		} else {
			GetComponent<NavAgent> ().enabled = true;
			GetComponent<CarAIControl> ().enabled = true;
		}
		GetComponent<CarMovement> ().enabled = true;
		GetComponent<CarCollision> ().enabled = true;
	}

	public void Pause()
	{
		GetComponent<CarMovement> ().enabled = false;
		GetComponent<NavAgent> ().enabled = false;
		GetComponent<PlayerControl> ().enabled = false;
		GetComponent<CarAIControl> ().enabled = false;
		GetComponent<CarCollision> ().enabled = false;
		myRigibody.velocity = Vector3.zero;
	}
}
