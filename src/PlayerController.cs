using System;
using Game.Graphics;
using Game.Graphics.Animation;
using Godot;

namespace Game
{
	public partial class PlayerController : Node2D
	{
		[Export]
		protected float speed;

		public PlayerAnimationStatus AnimStatus { get; private set; } = PlayerAnimationStatus.idleS;
		public DebugPlayerAnimationStatus DebugAnimStatus { get; private set; } = DebugPlayerAnimationStatus.idle;

		public override void _EnterTree()
		{
			// Runs before any node's _Ready, so the others find the player there.
			InstanceManager.Player = this;
		}

		public override void _PhysicsProcess(double delta)
		{
			Vector2 direction = Input.GetVector("ui_left", "ui_right", "ui_up", "ui_down");
			Position += direction * speed * (float)delta;

			// Up is negative Y; a diagonal shows its horizontal direction.
			DebugAnimStatus = (Math.Sign(direction.X), Math.Sign(direction.Y)) switch
			{
				(0, 0) => DebugPlayerAnimationStatus.idle,
				(0, -1) => DebugPlayerAnimationStatus.nwalk,
				(1, -1) => DebugPlayerAnimationStatus.newalk,
				(1, 0) => DebugPlayerAnimationStatus.ewalk,
				(1, 1) => DebugPlayerAnimationStatus.sewalk,
				(0, 1) => DebugPlayerAnimationStatus.swalk,
				(-1, 1) => DebugPlayerAnimationStatus.swwalk,
				(-1, 0) => DebugPlayerAnimationStatus.wwalk,
				_ => DebugPlayerAnimationStatus.nwwalk
			};
			AnimStatus = direction.X < 0 ? PlayerAnimationStatus.walkW
				: direction.X > 0 ? PlayerAnimationStatus.walkE
				: direction.Y < 0 ? PlayerAnimationStatus.walkN
				: direction.Y > 0 ? PlayerAnimationStatus.walkS
				// Stopping shows the idle of the direction last faced: each walk stands four after its idle.
				: AnimStatus >= PlayerAnimationStatus.walkN ? AnimStatus - 4 : AnimStatus;
		}
	}
}
