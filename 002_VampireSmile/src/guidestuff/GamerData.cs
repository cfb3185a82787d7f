using Microsoft.Xna.Framework.GamerServices;

namespace IxdaRo.guidestuff
{
    /// <summary>
    /// Watches the profile signed in at one controller index while that index plays:
    /// if the profile that started playing signs out or another one takes its place,
    /// the game goes back to the title screen (SignedInGamerMgr.CatchChange).
    /// </summary>
    public class GamerData
    {
        /// <summary>
        /// Seconds a newly watched index is given before changes count.
        /// </summary>
        const float SETTLE_TIME = 1f;

        public int idx;
        public bool active;
        public float checkFrame;

        string gamertag;
        bool changed;

        public GamerData(int idx)
        {
            this.idx = idx;
        }

        public void SetSignedIn(SignedInGamer signedIn)
        {
            if (gamertag != null && signedIn.Gamertag != gamertag)
            {
                changed = true;
            }
        }

        public void SetSignedOut(SignedInGamer signedOut)
        {
            if (gamertag != null && signedOut.Gamertag == gamertag)
            {
                changed = true;
            }
        }

        internal void Update(SignedInGamerMgr mgr)
        {
            active = true;

            // For the first SETTLE_TIME seconds the profile is re-read every frame and any change
            // flag is dropped. Sign-in events that arrive as play starts therefore never count.
            if (checkFrame < SETTLE_TIME)
            {
                // who plays at this index is whoever is signed in once it settles
                checkFrame += FMan.realTime;
                SignedInGamer gamer = GuideStuff.GetSignedInGamerAtIndex(idx);
                gamertag = (gamer != null) ? gamer.Gamertag : null;
                changed = false;
                return;
            }

            // Polling catches a sign-out or switch that no event reported. A null gamertag means
            // nobody was signed in when settling ended, and then no change can ever be flagged,
            // because both event handlers also need a non-null gamertag.
            if (!changed && gamertag != null)
            {
                SignedInGamer gamer = GuideStuff.GetSignedInGamerAtIndex(idx);
                if (gamer == null || gamer.Gamertag != gamertag)
                {
                    changed = true;
                }
            }

            if (changed)
            {
                // Reset comes first so the settle window restarts and the change is handled only
                // once. On the title screen the change is only cleared.
                Reset();
                if (!Game1.menuMgr.levels[(int)IxdaRo.menu.MenuManager.LevelTitle.PressStart].active)
                {
                    mgr.CatchChange();
                }
            }
        }

        internal void Reset()
        {
            gamertag = null;
            changed = false;
            checkFrame = 0;
        }
    }
}
