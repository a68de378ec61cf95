using UnityEngine;

// the gameplay scenes' controller; they are not part of this program
public class GameController : MonoBehaviour {
    // set by the gameplay scene when it returns to the menu
    public static bool isFromGamePlay;
}
