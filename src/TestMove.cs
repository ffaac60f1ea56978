/*
 * On start, shifts the object by -0.35416666 on y, linearly over 0.5 seconds.
 */
using UnityEngine;

public class TestMove : MonoBehaviour {

	void Start () {
        iTween.MoveBy(gameObject, iTween.Hash( "y", -0.35416666f, "easeType", iTween.EaseType.linear, "time", 0.5f));
	}
}
