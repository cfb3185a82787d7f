/*
 * Holds one keyframe's texture, position, RGBA colour, rotation, scale, time and tween flag, and
 * saves or loads them as a fixed sequence of binary fields. Read must consume the fields in
 * exactly the order Write emits them. A null texture is written as the string "master" and read
 * back as null.
 */
using Microsoft.Xna.Framework;
using System.IO;

namespace SceneEdit.scene {
	public class Keyframe {
		public string texture;	// null if master
		public Vector3 loc;
		public float r,g,b,a;
		public float angle;
		public Vector2 scale;
		public float time;
		public bool tween;

		/// <summary>
		/// The defaults are opaque white, unit scale and a Z of 1. X, Y, angle and time start at 0,
		/// and tween starts false.
		/// </summary>
		public Keyframe() {
			this.texture = null;
			this.scale = new Vector2(1, 1);
			this.loc.Z = 1;
			this.r = this.g = this.b = this.a = 1;
		}

		internal  void Write(BinaryWriter writer) {
			if (this.texture == null) writer.Write("master");
			else  writer.Write(this.texture);
			writer.Write((float)this.loc.X);
			writer.Write((float)this.loc.Y);
			writer.Write((float)this.loc.Z);
			writer.Write((float)this.r);
			writer.Write((float)this.g);
			writer.Write((float)this.b);
			writer.Write((float)this.a);
			writer.Write((float)this.angle);
			writer.Write((float)this.scale.X);
			writer.Write((float)this.scale.Y);
			writer.Write((float)this.time);
			writer.Write(this.tween);
		}

		internal  void Read(BinaryReader reader) {
			this.texture = reader.ReadString();
			if (this.texture == "master") this.texture = null;
			this.loc = new Vector3(reader.ReadSingle(),
				reader.ReadSingle(), reader.ReadSingle());
			this.r = reader.ReadSingle();
			this.g = reader.ReadSingle();
			this.b = reader.ReadSingle();
			this.a = reader.ReadSingle();
			this.angle = reader.ReadSingle();
			this.scale = new Vector2(reader.ReadSingle(), reader.ReadSingle());
			this.time = reader.ReadSingle();
			this.tween = reader.ReadBoolean();
		}

	}
}
