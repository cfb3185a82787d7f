using System;

using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace IxdaRo.chars
{
    /// <summary>
    /// Blood overlays drawn over the cells of a bloodied character (CharRender.DrawBloodstain):
    /// each texture lies cell for cell over the character texture it stains.
    ///   0 weapon sheet 5, 1 weapon sheet 0 (blade and saw), 2 Welnovo torso, 3 Welnovo head (special),
    ///   4 Welnovo torso (special), 5 Welnovo head, 6 Dish torso, 7 Dish head, 8 Dish torso (special),
    ///   9 and 10 weapon sheet 0 with upgrade 0 and 1, 11 and 12 weapon sheet 5 with upgrade 0 and 1.
    /// </summary>
    public class CharBloodStains
    {
        public const int STAINS = 13;

        public Texture2D[] charBloodTexture;

        public void Init(ContentManager content)
        {
            charBloodTexture = new Texture2D[STAINS];
            for (int i = 0; i < charBloodTexture.Length; i++)
            {
                charBloodTexture[i] = content.Load<Texture2D>("gfx/chars/bloodstain" + i);
            }
        }
    }
}
