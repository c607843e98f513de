/*
 * Looks up and keeps the Animator that this object is required to carry.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class MainSceneAnakondaAnim : MonoBehaviour {
    private Animator anim;
    private void Awake()
    {
        anim = GetComponent<Animator>();
    }
    

    private void Start () {
		
	}
	
	private void Update () {
		
	}
}
