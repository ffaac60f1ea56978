using UnityEngine;

public class TestMusic : MonoBehaviour {
	public AudioClip  music;

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		
	}
    void OnGUI() {
        if (GUILayout.Button("sound play")) {
            // Plays at 0.7 of the source volume. Overlapping taps layer the sound rather than
            // restart it.
            audio.PlayOneShot(music,0.7f);
        }
    }
}
