/*
 * Keeps a fixed pool of four foreground characters. AddCharacter turns a type (given as a name or
 * an enum) into animation and speed settings and starts them in the first free slot. Update
 * advances only slots whose exists flag is set, and records in needsDraw whether any slot was
 * active. Draw renders the same set of slots, and Reset frees every slot.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace IxdaRo.maps.foreground
{
public class ForeGroundMgr
{
    public enum ForeGroundDef { Swat, Dragon }
    public ForeGroundChar[] character;
    /// <summary>
    /// Recomputed by every Update call: true only if at least one slot was active during that
    /// update.
    /// </summary>
    public bool needsDraw = false;

    public ForeGroundMgr()
    {
        // The four slots are allocated once here; later adds reuse slots whose exists flag is
        // false instead of allocating.
        character = new ForeGroundChar[4];
        for (int i = 0; i < character.Length; ++i)
            character[i] = new ForeGroundChar();
    }

    internal void Update()
    {
        needsDraw = false;
        for (int i = 0; i < character.Length; ++i)
        {
            if (character[i].exists)
            {
                character[i].Update();
                needsDraw = true;
            }
        }
    }

    internal void Draw(SpriteBatch sprite)
    {
        for (int i = 0; i < character.Length; ++i)
        {
            if (character[i].exists)
                character[i].Draw(sprite);
        }
    }

    internal void Reset()
    {
        // Only the flags are cleared, so needsDraw keeps its old value until the next Update.
        for (int i = 0; i < character.Length; ++i)
            character[i].exists = false;
    }

    internal void AddCharacter(string def, Vector2 loc, int face)
    {
        // Any string other than "swat" or "dragon" keeps this Swat default.
        ForeGroundDef newDef = ForeGroundDef.Swat;
        switch (def)
        {
            case "swat": newDef = ForeGroundDef.Swat; break;
            case "dragon": newDef = ForeGroundDef.Dragon; break;
        }
        AddCharacter(newDef, loc, face);
    }

    internal void AddCharacter(ForeGroundDef def, Vector2 loc, int face)
    {
        // These defaults (stVar 1, nStates 3, "run", zero speed) serve Swat apart from its speed;
        // Dragon overrides all four.
        int stVar = 1, nStates = 3;
        Vector2 speed = new Vector2(0);
        string animType = "run";
        switch (def)
        {
            case ForeGroundDef.Swat:
                {
                    speed = new Vector2(220f, 0);
                    break;
                }
            case ForeGroundDef.Dragon:
                {
                    nStates = 59;
                    stVar = 20;
                    animType = "forefly";
                    speed = new Vector2(400f, -50f);
                    break;
                }
        }

        // Face 0 mirrors only the horizontal speed, e.g. Dragon (400, -50) becomes (-400, -50).
        if (face == 0)
            speed.X = -speed.X;

        // The first free slot is used; if all four exist, the request is dropped without notice.
        for (int i = 0; i < character.Length; ++i)
        {
            if (!character[i].exists)
            {
                character[i].Init(stVar, nStates, loc, face, speed, animType);
                return;
            }
        }
    }
}
}
