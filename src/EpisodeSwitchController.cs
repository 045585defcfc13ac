/*
 * Handles a yes/no prompt; NoPressed hides the prompt object.
 */
using UnityEngine;

public class EpisodeSwitchController : MonoBehaviour {

    void YesPressed(){

    }

    void NoPressed(){
        this.gameObject.SetActive(false);
    }
}
