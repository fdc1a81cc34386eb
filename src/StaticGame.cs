using UnityEngine;

public class StaticGame : MonoBehaviour {

	public static StaticGame instance;

	private int capturedVillagers;
	private bool capturePhaseOver;
	private const int MAX_CAPTURED_VILLAGERS = 5;
	public GameObject pentagram;
	public SpawnScript spawner;
	public GameObject succubus;

	// Use this for initialization
	void Awake () {
		 if(!instance) instance = this;      // Ensures only one instance of this class exists
		  else
		  {                                   // If another instance of this class exists
				DestroyObject(instance.gameObject);    // Kill current instance
				instance = this;                       // Assign new instance
		  }
        DontDestroyOnLoad(this.gameObject);    // Makes the game object not be destroyed automatically when loading a new scene.
        transform.parent = null;                // Detaches the object so that if a parent object is deleted this object is not deleted
	}

	/// <summary>
	/// Calls one to four raise the counter to 4. The fifth stops spawning and drops the pentagram.
	/// After that every call does nothing.
	/// </summary>
	public void captureVillager()
	{
		if(!capturePhaseOver)
		{
			if(capturedVillagers < MAX_CAPTURED_VILLAGERS -1)
			{
				capturedVillagers++;
				Debug.Log("Captured 1");
			}
			else{
				Pentagram pentagramController = pentagram.GetComponent<Pentagram>();
				Debug.Log("Total captured");
				// Spawning stops when its loop next checks enabled, after the current delay.
				spawner.enabled = false;
				if(pentagramController)
					pentagramController.Drop();
				capturePhaseOver = true;
			}
		}
	}
}
