/*
 * On release, initializes DataLink first and starts the configured scene from the completion
 * callback.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace DataLinks {
  public class Button2DR_InitAndPlay : Buttons2D.Button2DR_Scene {
    public override void OnLeftClickUp () {
      DataLink.Initialize(StartScene);
    }
  }
}
