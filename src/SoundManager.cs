using UnityEngine;

/// <summary>
/// Global sound player reached through instance. It needs an AudioSource on the same object.
/// </summary>
public class SoundManager : MonoBehaviour {

AudioSource fxSource;
public AudioClip AttackMeteor;
public AudioClip Burn;
public AudioClip fireballAttack2;
public AudioClip HeadButt;
public AudioClip HeatButtHIT;
public AudioClip LavaLoop;
public AudioClip Pain;
public AudioClip Pentagram;
public AudioClip PentagramLoop;
public AudioClip Spell01;
public AudioClip Spell02;
public AudioClip SuccubusPain;

public static SoundManager instance;

void Awake () {
		 if(!instance) instance = this;      // Ensures only one instance of this class exists
		  else
		  {                                   // If another instance of sound manager exists
				// The newest instance wins, and the earlier object is destroyed along with
				// anything else on it.
				DestroyObject(instance.gameObject);    // Kill current instance
				instance = this;                       // Assign new instance
		  }
        DontDestroyOnLoad(this.gameObject);    // Makes the game object not be destroyed automatically when loading a new scene.
        transform.parent = null;                // Detaches the object so that if a parent object is deleted the sound manager is not deleted
		fxSource = GetComponent<AudioSource>();

	}

// Play SFX 1-Shot clips
public void PlayMeteor(){    
     fxSource.loop = false;
     fxSource.PlayOneShot(AttackMeteor, .8f);
}

public void PlayBurn(){      
     fxSource.loop = false;
     fxSource.PlayOneShot(Burn, .8f);
}

public void PlayfireballAttack2(){    
     fxSource.loop = false;
     fxSource.PlayOneShot(fireballAttack2, .8f);
}

public void PlayHeadButt(){   
     fxSource.loop = false;
     fxSource.PlayOneShot(HeadButt, .8f);
}

public void PlayHeatButtHIT(){       
     fxSource.loop = false;
     fxSource.PlayOneShot(HeatButtHIT, .8f);
}

/// <summary>
/// The lava clip is a one-shot here, so it plays once per entry and does not repeat while the goat
/// stays in the lava.
/// </summary>
public void PlayLavaLoop(){    
     fxSource.loop = false;
     fxSource.PlayOneShot(LavaLoop, .8f);
}

public void PlayPain(){
     fxSource.loop = false;
     fxSource.PlayOneShot(Pain, .8f);
}

public void PlayPentagram(){         
     fxSource.loop = false;
     fxSource.PlayOneShot(Pentagram, .8f);
}

public void PlayPentagramLoop(){   
     fxSource.loop = false;
     fxSource.PlayOneShot(PentagramLoop, .8f);
}

public void PlaySpell01(){   
     fxSource.loop = false;
     fxSource.PlayOneShot(Spell01, .8f);
}

public void PlaySpell02(){      
     fxSource.loop = false;
     fxSource.PlayOneShot(Spell02, .8f);
}

public void PlaySuccubusPain(){      
     fxSource.loop = false;
     fxSource.PlayOneShot(SuccubusPain, .8f);
}
}
