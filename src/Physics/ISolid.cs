/*
 * Implementers must provide a parameterless Bump method with no return value.
 */
using Godot;

namespace Game.Physics {
	public interface ISolid
	{
		void Bump();
	}
}
