/*
 * Drives the player sprite from the player's animation status, which it reads each frame from
 * InstanceManager.Player. When the status changes, it picks the matching idle texture or first
 * walk frame, sets the horizontal flip and restarts the frame timer. While the player is walking,
 * it then steps through that direction's frames every animationTime seconds. West reuses the
 * east-facing textures with FlipH set. The fields curFrame, animationTimer and lastStatus carry
 * the animation from one frame to the next.
 */
using Godot;

namespace Game.Graphics.Animation {
	public enum PlayerAnimationStatus {
        idleN,
        idleS,
        idleW,
        idleE,
        walkN,
        walkS,
        walkW,
        walkE
    }

	public partial class PlayerAnimationHandler : Node2D {
		[Export] private Sprite2D drawSprite;
		[Export] protected Texture2D idleSpriteN;
		[Export] protected Texture2D idleSpriteS;
		[Export] protected Texture2D idleSpriteWE;
		[Export] protected Texture2D[] walkSpritesN;
		[Export] protected Texture2D[] walkSpritesS;
		[Export] protected Texture2D[] walkSpritesWE;

		/// <summary>
		/// Seconds each walk frame stays on screen, and also the value the timer is reset to on
		/// every status change.
		/// </summary>
		[Export] private double animationTime = 0.1;
		private int curFrame = 0;
		private double animationTimer = 0;
		/// <summary>
		/// Starts as no status, so the first frame always assigns the texture of the status the
		/// player starts in.
		/// </summary>
		private PlayerAnimationStatus? lastStatus = null;

		public override void _Process(double delta) {
			if (InstanceManager.Player.AnimStatus != lastStatus) {
				// Restarting the timer gives the new pose a full animationTime before its first
				// frame advance.
				animationTimer = animationTime;
				switch (InstanceManager.Player.AnimStatus) {
					case PlayerAnimationStatus.idleN:
                        drawSprite.FlipH = false;
						drawSprite.Texture = idleSpriteN;
						break;
					case PlayerAnimationStatus.idleS:
                        drawSprite.FlipH = false;
                        drawSprite.Texture = idleSpriteS;
						break;
					case PlayerAnimationStatus.idleW:
                        drawSprite.FlipH = true;
                        drawSprite.Texture = idleSpriteWE;
						break;
					case PlayerAnimationStatus.idleE:
                        drawSprite.FlipH = false;
                        drawSprite.Texture = idleSpriteWE;
						break;

					case PlayerAnimationStatus.walkN:
                        drawSprite.FlipH = false;
                        // Each walk array needs at least one texture, since index 0 is read here
                        // and Length is used as a modulus below.
                        drawSprite.Texture = walkSpritesN[0];
						// A walk cycle starts from frame zero, whatever frame the previous status
						// had reached.
						curFrame = 0;
						break;
					case PlayerAnimationStatus.walkS:
                        drawSprite.FlipH = false;
                        drawSprite.Texture = walkSpritesS[0];
						curFrame = 0;
						break;
					case PlayerAnimationStatus.walkW:
                        drawSprite.FlipH = true;
                        drawSprite.Texture = walkSpritesWE[0];
						curFrame = 0;
						break;
					case PlayerAnimationStatus.walkE:
                        drawSprite.FlipH = false;
                        drawSprite.Texture = walkSpritesWE[0];
						curFrame = 0;
						break;
					default:
						break;
				}
				lastStatus = InstanceManager.Player.AnimStatus;
			}

			animationTimer -= delta;
			if (animationTimer < 0) {
				// PosMod keeps the overshoot so the next frame comes on schedule: with
				// animationTime 0.1 and a timer of -0.03, the timer becomes 0.07.
				animationTimer = Mathf.PosMod(animationTimer, animationTime);
				curFrame += 1;
				switch (InstanceManager.Player.AnimStatus) {
					case PlayerAnimationStatus.walkN:
						// Wraps the cycle: with four frames, frame 3 plus one becomes 4, which
						// wraps to 0.
						curFrame %= walkSpritesN.Length;
                        drawSprite.Texture = walkSpritesN[curFrame];
                        break;
					case PlayerAnimationStatus.walkS:
						curFrame %= walkSpritesS.Length;
                        drawSprite.Texture = walkSpritesS[curFrame];
                        break;
					case PlayerAnimationStatus.walkW:
						curFrame %= walkSpritesWE.Length;
                        drawSprite.Texture = walkSpritesWE[curFrame];
                        break;
					case PlayerAnimationStatus.walkE:
						curFrame %= walkSpritesWE.Length;
                        drawSprite.Texture = walkSpritesWE[curFrame];
                        break;

					default:
						break;
				}
			}
		}
    }

}
