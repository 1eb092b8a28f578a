using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Floating random name and flag that follows a target car's screen position each frame.
/// </summary>
public class UIUnit : MonoBehaviour {
	public Image imageFlag;
	public Text textName;
	public Transform target;
	public Sprite[] spFlags;
	Transform t;
	RectTransform pRect;
	Camera cam;
	// Use this for initialization
	void Start () {
		cam = Camera.main;
		t = transform;
		pRect = t.parent.gameObject.GetComponent<RectTransform> ();
		textName.text = GetNames.GetName ();
		imageFlag.sprite = spFlags [UnityEngine.Random.Range (0, spFlags.Length)];
	}

	// Update is called once per frame
	void Update () {
		if (null != target) {
			//Convert World Position to Screen Position
			Vector2 screenPos = RectTransformUtility.WorldToScreenPoint (cam, target.position);

			//Convert Screen Position to Rect Local Position
			Vector2 locPos;
			// The null camera here fits only a screen-space overlay canvas.
			RectTransformUtility.ScreenPointToLocalPointInRectangle (pRect, screenPos, null, out locPos);

			//Apply Local Position
			t.localPosition = new Vector3 (locPos.x, locPos.y + 80, 0);
		}
	}
}
