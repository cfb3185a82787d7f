using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using IxdaRo;
using ScrollManager = global::director.ScrollManager;

namespace SceneEdit.scene
{
    /// <summary>
    /// The light layers of a scene (layers whose name starts with "add": glows, flashes, beams), which
    /// are added onto the picture rather than laid over it. For a full-screen scene they are first drawn
    /// into a target of half the screen's size (Render) and then stretched onto the picture (DrawRendered),
    /// which softens them; over the game they go straight onto the picture (Draw).
    /// </summary>
    public class AddMgr
    {
        GraphicsDevice dev;
        /// <summary>
        /// Created on the first Render whose scene has lights, at half of screenSize as it stands
        /// then, and kept from there on.
        /// </summary>
        RenderTarget2D addTarg;
        /// <summary>
        /// Whether the last Render drew anything. After a Render of a scene without lights,
        /// DrawRendered adds nothing, so an older picture left in addTarg is never shown.
        /// </summary>
        bool rendered;

        public AddMgr(GraphicsDevice dev)
        {
            this.dev = dev;
        }

        public static bool IsAdd(Layer layer)
        {
            // A layer without a name is never a light.
            return layer.name != null && layer.name.StartsWith("add");
        }

        static bool HasAdd(Scene scene)
        {
            for (int i = 0; i < scene.layer.Count; i++)
            {
                if (scene.layer[i] != null && IsAdd(scene.layer[i]))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Draws the scene's lights into the half-size target. Call before setting the target the
        /// picture is drawn in: this changes the render target.
        /// </summary>
        public void Render(SpriteBatch sprite, SceneMgr sceneMgr, Scene scene)
        {
            rendered = HasAdd(scene);
            if (!rendered)
                return;

            if (addTarg == null)
                addTarg = new RenderTarget2D(dev, (int)(ScrollManager.screenSize.X / 2), (int)(ScrollManager.screenSize.Y / 2));

            dev.SetRenderTarget(addTarg);
            // Black adds nothing, so the parts of the target with no light leave the picture
            // unchanged when it is added.
            dev.Clear(Color.Black);

            SpriteTools.BeginAdditive();
            // Size 0.5 halves both positions and sprite scale so the whole screen fits the
            // half-size target. There is no fade and no offset because the stretch in DrawRendered
            // covers the whole screen.
            sceneMgr.DrawLayers(sprite, scene, true, 1f, new Vector2(), 0.5f);
            SpriteTools.End();
        }

        /// <summary>
        /// Adds what Render drew onto the picture being drawn.
        /// </summary>
        public void DrawRendered(SpriteBatch sprite)
        {
            if (!rendered)
                return;

            SpriteTools.BeginAdditive();
            // Stretching the half-size target to the full screen spreads each texel over two
            // pixels each way, which softens the lights.
            sprite.Draw(addTarg, new Rectangle(0, 0, (int)ScrollManager.screenSize.X, (int)ScrollManager.screenSize.Y), Color.White);
            SpriteTools.End();
        }

        public void Draw(SpriteBatch sprite, SceneMgr sceneMgr, Scene scene, float fade, Vector2 offset)
        {
            if (!HasAdd(scene))
                return;

            SpriteTools.BeginAdditive();
            sceneMgr.DrawLayers(sprite, scene, true, fade, offset, 1f);
            SpriteTools.End();
        }
    }
}
