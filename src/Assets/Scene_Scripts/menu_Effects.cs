/*
 * A flag read by mainMenu to decide whether the PLAY button breaks apart when pressed.
 */
using UnityEngine;

public class menu_Effects : MonoBehaviour {
    
    public bool breakEffectOn;
}
