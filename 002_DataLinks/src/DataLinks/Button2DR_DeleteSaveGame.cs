/*
 * After the player confirms, deletes the saved persistence data and reloads the current level
 * through the scene transitioner; no callback is given for cancelling.
 */
using UnityEngine;

namespace DataLinks {
  public class Button2DR_DeleteSaveGame : Buttons2D.Button2DResponse {
    public Sprite confirmationMessage;
    
    public override void OnLeftClickUp () {
      OverlayUI.Confirmation.OpenConfirmation(confirmationMessage, DeleteSaveGames, null, true, false);
    }
    
    protected void DeleteSaveGames() {
      DataPersist.DataPersistence.DeletePersistence();
      SceneTransitioner.transition.StartTransition(Application.loadedLevel);
    }

  }
}
