/*
 * Every 0.1 seconds, while the object stays active, each child takes the next child's position,
 * which makes the dots rotate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DotRotator : MonoBehaviour {	
	void Start () {
        StartCoroutine(RotateDot ());	
	}

    private IEnumerator RotateDot() {
        while(true) {
            // At least one child is required, because GetChild(0) is read on every pass.
            Vector3 firstPosition = transform.GetChild(0).position;
            for (int i = 0; i < transform.childCount; i++) {
                if(i != transform.childCount - 1) {
                    // With three children at A, B and C, one pass leaves them at B, C and A.
                    transform.GetChild(i).position = transform.GetChild(i+1).position; 
                }
                else {
                    transform.GetChild(i).position = firstPosition;
                }
            }

            yield return new WaitForSeconds(0.1f);
        }
    }
}
