/*
 * Simulates a chain of nodes and draws it either as textured hair strands or as a glowing red
 * line. Node 0 is the anchor, placed by SetOrig, and each Update lets every node react to its
 * neighbours before moving them all. DrawHair sets the fac and scale values that SetOrig and its
 * own stepping rely on.
 */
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

		/// <summary>
		/// fac is zero until DrawHair first sets it to 8, so SetOrig places the anchor at the
		/// origin before then.
		/// </summary>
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
			// Ropes of two nodes or fewer are never simulated.
			if (node.Length <= 2)
			{
				return;
			}
			node[0].Update(null, node[1], this, lim);
			for (int i = 1; i < node.Length - 1; i++)
			{
				node[i].Update(node[i - 1], node[i + 1], this, lim);
			}
			// End nodes get null for their missing neighbour.
			node[node.Length - 1].Update(node[node.Length - 2], null, this, lim);
			// Clearing the anchor's velocity pins node 0, so it moves only through SetOrig.
			node[0].traj = default(Vector2);
			// Positions change only after every node has updated, so all nodes in one call see the
			// positions from before the move.
			for (int j = 0; j < node.Length; j++)
			{
				node[j].loc += node[j].traj * FMan.frameTime;
			}
		}

		public void SetOrig(Vector2 v)
		{
			node[0].loc = v * fac;
		}

		/// <summary>
		/// Collapses every node onto the anchor and stops them all, which is useful after a jump in
		/// the anchor position.
		/// </summary>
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
			// The anchor is stored at fac times world scale, so dividing by fac brings it back to
			// world space.
			Vector2 drawLoc = node[0].loc / fac;
			int srcX = 640;
			int srcY = 448;
			float shade = 0f;
			// Picks the strand texture by index. idx 0 and 1 use rows 448 and 480; idx 2 uses
			// (768, 512) at half shade; idx 3 and 4 use column 736, rows 480 and 448, at half
			// shade. Other values keep (640, 448).
			switch (idx)
			{
			case 0:
			case 1:
				srcY = 448 + idx * 32;
				break;
			case 2:
				shade = 0.5f;
				srcX = 768;
				srcY = 512;
				break;
			case 3:
			case 4:
				shade = 0.5f;
				srcX = 736;
				srcY = 448 + (4 - idx) * 32;
				break;
			}
			for (int j = 0; j < node.Length - 1; j++)
			{
				Vector2 step = node[j + 1].loc - node[j].loc;
				// Each draw position advances by a tenth of the node offset, unlike the anchor,
				// which was divided by fac.
				step *= scale;
				Vector2 segment = node[j].loc - node[j + 1].loc;
				float segLength = segment.Length();
				// Segment j uses the texture column j * 16 to the right. The origin (0, 16) pivots
				// the strand at its left-middle point, and the width is stretched by segment
				// length over 15 pixels.
				sprite.Draw(Game1.spritesTex, global::director.ScrollManager.GetScreenLoc(drawLoc, 1f), new Rectangle?(new Rectangle(srcX + j * 16, srcY, 16, 32)), new Color(shade, shade, shade, 1f), Trig.GetAngle(default(Vector2), segment), new Vector2(0f, 16f), new Vector2(segLength / 15f, 2.3f) * global::director.ScrollManager.cannedDepth[0] * scale, SpriteEffects.None, 1f);
				drawLoc += step;
			}
		}

		internal void Draw(SpriteBatch spriteBatch)
		{
			// Draw opens its own additive batch and ends it at the bottom, so it must not be
			// called inside another open batch.
			SpriteTools.BeginAdditive();
			for (int i = 0; i < node.Length - 1; i++)
			{
				// Thickness tapers along the rope. With 10 nodes, segment 0 has a Y scale of 0.2 +
				// 1 = 1.2, and segment 8 has 0.2 + 0.2 = 0.4.
				float taper = 1f - (float)i / (float)node.Length;
				Vector2 midpoint = (node[i].loc + node[i + 1].loc) / 2f;
				Vector2 segment = node[i].loc - node[i + 1].loc;
				float segLength = segment.Length();
				// The 96-pixel-wide source is centred on the midpoint and scaled by length / 96,
				// so it exactly spans the segment.
				spriteBatch.Draw(Game1.spritesTex, midpoint, new Rectangle?(new Rectangle(144, 64, 96, 32)), new Color(1f, 0f, 0f, 1f), Trig.GetAngle(default(Vector2), segment), new Vector2(48f, 16f), new Vector2(segLength / 96f, 0.2f + taper), SpriteEffects.None, 1f);
				spriteBatch.Draw(Game1.spritesTex, midpoint, new Rectangle?(new Rectangle(256, 0, 64, 64)), new Color(1f, 1f, 1f, 0.1f), 0f, new Vector2(32f, 32f), 0.2f, SpriteEffects.None, 1f);
				spriteBatch.Draw(Game1.spritesTex, node[i].loc, new Rectangle?(new Rectangle(256, 0, 64, 64)), new Color(1f, 1f, 1f, 0.1f), 0f, new Vector2(32f, 32f), 0.2f, SpriteEffects.None, 1f);
			}
			spriteBatch.End();
		}
	}
}
