/*
 * Holds a scene list and a total duration, and moves them through a binary stream. Write emits the
 * duration, the scene count, then each scene. Read replaces the list from that layout, and Append
 * reads the same layout onto the existing list. The time and playing fields are not serialized.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SceneEdit.scene
{
	public class Video
	{
		public Video()
		{
			this.scenes = new List<Scene>();
		}

		internal void Write(BinaryWriter writer)
		{
			writer.Write(this.duration);
			writer.Write(this.scenes.Count);
			for (int i = 0; i < this.scenes.Count; i++)
			{
				this.scenes[i].Write(writer);
			}
		}

		internal void Read(BinaryReader reader)
		{
			this.duration = reader.ReadSingle();
			int count = reader.ReadInt32();
			this.scenes = new List<Scene>();
			for (int i = 0; i < count; i++)
			{
				Scene scene = new Scene();
				scene.Read(reader);
				this.scenes.Add(scene);
			}
		}

		internal void Append(BinaryReader reader)
		{
			// The stored duration is read and dropped, so the current duration is kept.
			reader.ReadSingle();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
			{
				Scene scene = new Scene();
				scene.Read(reader);
				this.scenes.Add(scene);
			}
		}

		public List<Scene> scenes;

		public float duration;

		public float time;

		public bool playing;
	}
}
