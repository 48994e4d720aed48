// Stand-in for the Godot engine's C# API: only the members this project calls, with GodotSharp
// 4.4.1's signatures. It draws nothing; the example does the engine's part.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Godot
{
	public class ExportAttribute : Attribute { }

	public class ExportCategoryAttribute : Attribute
	{
		public ExportCategoryAttribute(string name) { }
	}

	public class GodotObject
	{
		/// <summary>
		/// Sets the named field or property, of any access, on the class or a base, as the engine
		/// does with a scene's exported values.
		/// </summary>
		public void Set(string property, object value)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type type = GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(property, flags);
				PropertyInfo member = type.GetProperty(property, flags);
				if (field != null)
				{
					field.SetValue(this, value);
					return;
				}
				if (member != null)
				{
					member.SetValue(this, value);
					return;
				}
			}
		}
	}

	public class Node : GodotObject
	{
		public virtual void _EnterTree() { }
		public virtual void _Ready() { }
		public virtual void _PhysicsProcess(double delta) { }
		public virtual void _Process(double delta) { }
	}

	public class Node2D : Node
	{
		public Vector2 Position { get; set; }
	}

	public class Camera2D : Node2D { }

	public class Sprite2D : Node2D
	{
		public Texture2D Texture { get; set; }
		public bool FlipH { get; set; }
		public Vector2I FrameCoords { get; set; }
	}

	public class Resource : GodotObject
	{
		public string ResourceName { get; set; }
	}

	/// <summary>
	/// A blank placeholder: it holds only its name.
	/// </summary>
	public class Texture2D : Resource { }

	public struct Vector2
	{
		public float X;
		public float Y;

		public Vector2(float x, float y)
		{
			X = x;
			Y = y;
		}

		public static Vector2 operator +(Vector2 left, Vector2 right) => new(left.X + right.X, left.Y + right.Y);
		public static Vector2 operator *(Vector2 vec, float scale) => new(vec.X * scale, vec.Y * scale);
		public override string ToString() => FormattableString.Invariant($"({X}, {Y})");
	}

	public struct Vector2I
	{
		public int X;
		public int Y;

		public Vector2I(int x, int y)
		{
			X = x;
			Y = y;
		}

		public override string ToString() => $"({X}, {Y})";
	}

	public static class Mathf
	{
		/// <summary>
		/// The remainder of a / b, taking the divisor's sign.
		/// </summary>
		public static double PosMod(double a, double b)
		{
			double c = a % b;
			return c != 0 && (c < 0) != (b < 0) ? c + b : c;
		}
	}

	public static class GD
	{
		public static uint Randi() => (uint)Random.Shared.NextInt64(1L << 32);
	}

	public static class Input
	{
		private static readonly Dictionary<string, float> strengths = new();

		public static void ActionPress(string action, float strength = 1f) => strengths[action] = strength;
		public static void ActionRelease(string action) => strengths.Remove(action);

		/// <summary>
		/// (positiveX - negativeX, positiveY - negativeY), its length limited to 1.
		/// </summary>
		public static Vector2 GetVector(string negativeX, string positiveX, string negativeY, string positiveY)
		{
			Vector2 vector = new(strengths.GetValueOrDefault(positiveX) - strengths.GetValueOrDefault(negativeX), strengths.GetValueOrDefault(positiveY) - strengths.GetValueOrDefault(negativeY));
			float length = MathF.Sqrt(vector.X * vector.X + vector.Y * vector.Y);
			return length > 1 ? vector * (1 / length) : vector;
		}
	}
}
