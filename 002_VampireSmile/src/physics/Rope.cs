using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo;
using IxdaRo.gameRender;

namespace IxdaRo.physics
{
	public class Rope
	{
		public float dist;

		public RopeNode[] node;

		public float scale;

		public float fac;

		public Rope(int nodes, float segDist)
		{
			dist = segDist;
			node = new RopeNode[nodes];
			for (int i = 0; i < node.Length; i++)
			{
				node[i] = new RopeNode();
			}
		}

		public void Update()
		{
			Update(0f);
		}

		public void Update(float lim)
		{
			if (node.Length <= 2)
			{
				return;
			}
			node[0].Update(null, node[1], this, lim);
			for (int i = 1; i < node.Length - 1; i++)
			{
				node[i].Update(node[i - 1], node[i + 1], this, lim);
			}
			node[node.Length - 1].Update(node[node.Length - 2], null, this, lim);
			node[0].traj = default(Vector2);
			for (int j = 0; j < node.Length; j++)
			{
				node[j].loc += node[j].traj * FMan.frameTime;
			}
		}

		public void SetOrig(Vector2 v)
		{
			node[0].loc = v * fac;
		}

		public void Reset()
		{
			if (node.Length >= 2)
			{
				for (int i = 1; i < node.Length; i++)
				{
					node[i].loc = node[0].loc;
					node[i].traj = default(Vector2);
				}
			}
		}

		internal void DrawHair(SpriteBatch sprite, int idx)
		{
			scale = 0.1f;
			fac = 8f;
			Vector2 vector = node[0].loc / fac;
			int num = 640;
			int num2 = 448;
			float num3 = 0f;
			switch (idx)
			{
			case 0:
			case 1:
				num2 = 448 + idx * 32;
				break;
			case 2:
				num3 = 0.5f;
				num = 768;
				num2 = 512;
				break;
			case 3:
			case 4:
				num3 = 0.5f;
				num = 736;
				num2 = 448 + (4 - idx) * 32;
				break;
			}
			for (int j = 0; j < node.Length - 1; j++)
			{
				Vector2 vector2 = node[j + 1].loc - node[j].loc;
				vector2 *= scale;
				Vector2 vector3 = node[j].loc - node[j + 1].loc;
				float num4 = vector3.Length();
				sprite.Draw(Game1.spritesTex, global::director.ScrollManager.GetScreenLoc(vector, 1f), new Rectangle?(new Rectangle(num + j * 16, num2, 16, 32)), new Color(num3, num3, num3, 1f), Trig.GetAngle(default(Vector2), vector3), new Vector2(0f, 16f), new Vector2(num4 / 15f, 2.3f) * global::director.ScrollManager.cannedDepth[0] * scale, SpriteEffects.None, 1f);
				vector += vector2;
			}
		}

		internal void Draw(SpriteBatch spriteBatch)
		{
			SpriteTools.BeginAdditive();
			for (int i = 0; i < node.Length - 1; i++)
			{
				float num = 1f - (float)i / (float)node.Length;
				Vector2 vector = (node[i].loc + node[i + 1].loc) / 2f;
				Vector2 vector2 = node[i].loc - node[i + 1].loc;
				float num2 = vector2.Length();
				spriteBatch.Draw(Game1.spritesTex, vector, new Rectangle?(new Rectangle(144, 64, 96, 32)), new Color(1f, 0f, 0f, 1f), Trig.GetAngle(default(Vector2), vector2), new Vector2(48f, 16f), new Vector2(num2 / 96f, 0.2f + num), SpriteEffects.None, 1f);
				spriteBatch.Draw(Game1.spritesTex, vector, new Rectangle?(new Rectangle(256, 0, 64, 64)), new Color(1f, 1f, 1f, 0.1f), 0f, new Vector2(32f, 32f), 0.2f, SpriteEffects.None, 1f);
				spriteBatch.Draw(Game1.spritesTex, node[i].loc, new Rectangle?(new Rectangle(256, 0, 64, 64)), new Color(1f, 1f, 1f, 0.1f), 0f, new Vector2(32f, 32f), 0.2f, SpriteEffects.None, 1f);
			}
			spriteBatch.End();
		}
	}
}
