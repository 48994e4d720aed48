using Godot;

namespace Game.Graphics
{
	public partial class CameraController : Camera2D
	{
		[Export]
		protected Vector2 cameraOffset;
		[Export]
		protected float movementOffset;
		[Export]
		protected float acceleration;

		private Vector2 lastCameraPosition;															// the position of the camera in the last physics process
		private Vector2 lastPlayerPosition;                                 // the position of the player in the last physics process

		/// <summary>
		/// Call after moving the player instantly so the recorded camera and player positions match
		/// the new location.
		/// </summary>
		public void CameraTeleport()
		{
			lastCameraPosition = Position;
			lastPlayerPosition = InstanceManager.Player.Position;
		}
		public override void _Ready()
		{
			lastCameraPosition = Position;
			lastPlayerPosition = InstanceManager.Player.Position;
		}
		public override void _Process(double delta)
		{
			// Snaps to the player's position every frame, with no smoothing.
			Position = InstanceManager.Player.Position;
		}
	}
}
