using UnityEngine;

/// <summary>
/// Obstacle that plays a fire effect, adds 100 to the saved level score and counts one finished
/// target when the player hits it.
/// </summary>
public class PowerPoleEffect : MonoBehaviour 
{
	public ParticleSystem FireEffect1;
	public ParticleSystem FireEffect2;

	// Use this for initialization
	void Start () 
	{
		// Overrides the inspector value with the scene object named "Magma Burst" when there is
		// one.
		if(GameObject.Find("Magma Burst"))
			FireEffect1 = GameObject.Find("Magma Burst").particleSystem;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Sets the pole upright again once it has turned 20 degrees or more about z; a lean the
		// other way is kept.
		if(Mathf.DeltaAngle(0.0f, transform.rotation.eulerAngles.z) >= 20.0f)
		{
			transform.localRotation = Quaternion.Euler(0,0,0);
		}
	}

	void OnCollisionEnter(Collision ColObj)
	{
		if(ColObj.gameObject.tag == "Player")
		{
			// A zero-delay Invoke runs DestroyMe on a later frame, so the effect below still
			// starts from this object first.
			Invoke("DestroyMe", 0.0f);
			FireEffect1.Play();
			
			FireEffect1.gameObject.SetActive(true);
			
			Debug.Log("dinohitpowerpole");
		}
		
	}

	void DestroyMe()
	{
		Destroy(gameObject);
		// The score and target count change only here, once per destroyed pole.
		PlayerPrefs.SetInt("LevelScore", PlayerPrefs.GetInt("LevelScore") + 100);
		GameManager.TargetsFinished++;
	}
}
