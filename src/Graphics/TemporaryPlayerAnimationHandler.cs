/*
 * Picks a sprite-sheet frame every frame from the player's debug animation status, switching
 * frames when the row's delay has passed or the status has changed. Diagonal walks are first
 * folded into a straight walk. Rows are 0 idle, 1 east, 2 south, 3 north and 4 west.
 */
using Game;
using Godot;

namespace Game.Graphics
{
	public partial class TemporaryPlayerAnimationHandler : Node2D
	{
		[Export]
		protected Sprite2D targetSprite;

		private PlayerController player;
		private double frameTimer;
		private DebugPlayerAnimationStatus lastStatus = DebugPlayerAnimationStatus.nulled;
		private bool newStatus = false;

		[ExportCategory("Framerates")]
		[Export]
		protected float idleFrameDelay;
		[Export]
		protected float walkFrameDelay;
		public override void _Ready()
		{
			targetSprite.FrameCoords = new(0, 0);
			player = InstanceManager.Player;
		}

		public override void _Process(double delta)
		{
			DebugPlayerAnimationStatus currentStatus = player.DebugAnimStatus;
			switch (currentStatus)
			{
				case DebugPlayerAnimationStatus.newalk:
				case DebugPlayerAnimationStatus.sewalk:
				case DebugPlayerAnimationStatus.swwalk:
				case DebugPlayerAnimationStatus.nwwalk:
					// From idle or nulled, a diagonal becomes east or west by its east/west half,
					// so newalk gives ewalk. Otherwise the previous status is kept, so a diagonal
					// after nwalk stays on nwalk.
					if ((lastStatus is DebugPlayerAnimationStatus.nulled) || (lastStatus is DebugPlayerAnimationStatus.idle))
						currentStatus = (
								currentStatus is
								(DebugPlayerAnimationStatus.newalk or
								DebugPlayerAnimationStatus.sewalk)
									? DebugPlayerAnimationStatus.ewalk
									: DebugPlayerAnimationStatus.wwalk);
					else
						currentStatus = lastStatus;
					break;
				default: break;
			}

			// A change zeroes the timer and forces an immediate frame update below.
			if (currentStatus != lastStatus)
			{
				newStatus = true;
				frameTimer = 0;
			}

			switch (currentStatus)
			{
				case DebugPlayerAnimationStatus.idle:
					if (newStatus || (frameTimer > idleFrameDelay))
					{
						// PosMod keeps the time past the delay, so with delay 0.2 a timer of 0.23
						// leaves 0.03 and the cadence does not drift.
						frameTimer = Mathf.PosMod(frameTimer, idleFrameDelay);
						// so it doesn't repeat the same frame
						int idleColumn = (int)(GD.Randi() % 4);
						// Rolls among the four other columns: with current column 2, a roll of 2
						// becomes 3 and 3 becomes 4, so column 2 cannot repeat.
						idleColumn = idleColumn >= targetSprite.FrameCoords.X ? (idleColumn + 1) % 5 : idleColumn;
						targetSprite.FrameCoords = new(idleColumn, 0);
					}
					break;
				case DebugPlayerAnimationStatus.nwalk:
					if (newStatus || (frameTimer > walkFrameDelay))
					{
						frameTimer = Mathf.PosMod(frameTimer, walkFrameDelay);
						// The column carries over from the previous row and wraps after 11, so
						// idle column 3 enters the walk at 4.
						targetSprite.FrameCoords = new((targetSprite.FrameCoords.X + 1) % 12, 3);
					}
					break;
				case DebugPlayerAnimationStatus.swalk:
					if (newStatus || (frameTimer > walkFrameDelay))
					{
						frameTimer = Mathf.PosMod(frameTimer, walkFrameDelay);
						targetSprite.FrameCoords = new((targetSprite.FrameCoords.X + 1) % 12, 2);
					}
					break;
				case DebugPlayerAnimationStatus.wwalk:
					if (newStatus || (frameTimer > walkFrameDelay))
					{
						frameTimer = Mathf.PosMod(frameTimer, walkFrameDelay);
						targetSprite.FrameCoords = new((targetSprite.FrameCoords.X + 1) % 12, 4);
					}
					break;
				case DebugPlayerAnimationStatus.ewalk:
					if (newStatus || (frameTimer > walkFrameDelay))
					{
						frameTimer = Mathf.PosMod(frameTimer, walkFrameDelay);
						targetSprite.FrameCoords = new((targetSprite.FrameCoords.X + 1) % 12, 1);
					}
					break;
				// Nulled and any unlisted status pin the frame to (0, 0) every frame.
				default:
					targetSprite.FrameCoords = new(0, 0);
					break;
			}
			lastStatus = currentStatus;

			// Delta is added after the update, so the timer measures time since the last frame
			// change.
			frameTimer += delta;
			newStatus = false;
		}
	}
}
