/*
 * On left-click release, asks the SceneTransitioner singleton to move to a scene by name or by
 * build index, according to type; any other type does nothing.
 */
namespace Buttons2D
{
	public class Button2DR_Scene : Button2DResponse
	{
		public SceneLoadType type;
		public string loadSceneName;
		public int loadSceneIndex;

		
		public override void OnLeftClickUp()
		{
			StartScene();
		}
		
		protected void StartScene()
		{
			switch(type)
			{
				case SceneLoadType.byName:
					SceneTransitioner.transition.StartTransition(loadSceneName);
					break;
				case SceneLoadType.byIndex:
					SceneTransitioner.transition.StartTransition(loadSceneIndex);
					break;
				default:
					break;
			}
		}
	}
}
