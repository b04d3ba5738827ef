/*
 * Next button handler: sets GameData's SelectedRoom to 1, then loads the "Entry" scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UserInterface_Room2 : MonoBehaviour {

  public void Action_Next() {
    GameData.This.SelectedRoom = 1;
    SceneManager.LoadScene("Entry");
  }
}
