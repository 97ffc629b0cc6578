using UnityEngine;

using UnityEngine.UI;
public class StatusWaveController : MonoBehaviour {

	Image background;
	public GameObject sinePX;

	private float count;
	/// <summary>
	/// These wave settings and sinePX are not read anywhere in this class.
	/// </summary>
	private float frequency = 360f;
	private float height = 10f;
	private float resolution = 10f;

	// Use this for initialization
	public void Start () {
	}

	// Update is called once per frame
	public void Update () {
	}
}
