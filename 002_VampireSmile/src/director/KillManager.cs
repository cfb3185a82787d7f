/*
 * Tracks the kill moment and the final death of the player. DoKill sets killFrame to 1 and records
 * the victim, and Update counts killFrame down while ramping killVal toward 1, then lets it decay
 * afterward. bits follows killVal with its own faster decay, and doBits can raise it. CamManager
 * reads killFrame and victim to frame the kill. GetAdjustedKillBrite turns killVal into a
 * brightness factor, and DoUberDeath starts the death sequence and its menu.
 */
namespace IxdaRo.director
{
    using IxdaRo.audio;
    using IxdaRo.menu;

    public class KillManager
    {
        public float killFrame;
        public float killVal;
        public float brightSpike;
        public int victim;
        public float bits;

        /// <summary>
        /// Brightness factor is 1 at or below 0, then falls linearly to 0.75 at 0.5 and stays
        /// there; e.g. killVal 0.2 gives 0.9.
        /// </summary>
        public float GetAdjustedKillBrite()
        {
            if (this.killVal < 0f)
            {
                return 1f;
            }
            if (this.killVal < 0.5f)
            {
                return (((0.5f - this.killVal) * 0.5f) + 0.75f);
            }
            return 0.75f;
        }

        /// <summary>
        /// killFrame runs out in half a second at rate 2, and killVal climbs at 3 per second
        /// meanwhile. Once killFrame is spent, killVal decays at 2 per second and is floored at 0.
        /// </summary>
        public void Update()
        {
            if (this.killFrame > 0f)
            {
                this.killFrame -= FMan.frameTime * 2f;
                if (this.killVal < 1f)
                {
                    this.killVal += FMan.frameTime * 3f;
                }
            }
            else if (this.killVal > 0f)
            {
                this.killVal -= FMan.frameTime * 2f;
            }
            else if (this.killVal < 0f)
            {
                this.killVal = 0f;
            }
            if (this.bits > 0f)
            {
                this.bits -= FMan.frameTime * 4f;
            }
            // bits decays at 4 per second but never drops below killVal.
            if (this.killVal > this.bits)
            {
                this.bits = this.killVal;
            }
            if (this.killVal < 0f)
            {
                this.killVal = 0f;
            }
        }

        /// <summary>
        /// With more than one player, this acts only when exactly one of players 0 and 1 is dying.
        /// The bass plays only when killFrame was below 0.8, so quick repeat kills skip it. The
        /// flashback applies only when the victim is not held in a grab.
        /// </summary>
        public void DoKill(int victim)
        {
            if (Game1.GetPlayers() > 1)
            {
                if (!((Game1.character[0].charUpdate.dyingFrame > 0f) && (Game1.character[1].charUpdate.dyingFrame <= 0f)))
                {
                    if (!((Game1.character[1].charUpdate.dyingFrame > 0f) && (Game1.character[0].charUpdate.dyingFrame <= 0f)))
                    {
                        return;
                    }
                }
            }
            if (this.killFrame < 1f)
            {
                if (this.killFrame < 0.8f)
                {
                    Sound.PlaySnd(Sound.Category.FX, "bass");
                }
                this.killFrame = 1f;
                if ((victim > -1) && (Game1.character[victim].charUpdate.charGrab.grabbedByChar < 0))
                {
                    QuakeManager.SetFlashBack();
                }
            }
            QuakeManager.SetBright(0.1f);
            QuakeManager.SetContrast(0.1f);
            this.victim = victim;
        }

        /// <summary>
        /// Raises bits to frame, in single-player only; it never lowers it.
        /// </summary>
        public void doBits(float frame)
        {
            if (Game1.GetPlayers() <= 1)
            {
                if (frame > this.bits)
                {
                    this.bits = frame;
                }
            }
        }

        public void DoUberDeath()
        {
            this.DoUberDeath(false);
        }

        /// <summary>
        /// Clients ignore this unless netInduced, and the host forwards it over the session. An
        /// uberDyingFrame already at 1 blocks a second run. The Dish challenge ends the level
        /// instead.
        /// </summary>
        public void DoUberDeath(bool netInduced)
        {
            if (!Game1.netSession.IsClient() || netInduced)
            {
                if (Game1.arcade.arcadeMode == IxdaRo.arcade.Arcade.ArcadeMode.DishChallenge)
                {
                    Game1.hud.EndLevel();
                }
                else if (MainPlayer.uberDyingFrame < 1f)
                {
                    MainPlayer.uberDyingFrame = 1f;
                    Game1.hud.PickupDeath();
                    if (Game1.arcade.arcadeMode == IxdaRo.arcade.Arcade.ArcadeMode.Arcade)
                    {
                        Game1.menuMgr.SetLevel(MenuManager.LevelTitle.ArcadeYouAreDead);
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.ArcadeYouAreDead].alpha = 0f;
                    }
                    else
                    {
                        if (Game1.GetPlayers() == 1)
                        {
                            Game1.gamePlayerMgr.gamePlayer[0].AddDeath(0);
                        }
                        Game1.menuMgr.SetLevel(MenuManager.LevelTitle.YouAreDead);
                        Game1.menuMgr.levels[(int)MenuManager.LevelTitle.YouAreDead].alpha = 0f;
                    }
                    if (Game1.netSession.IsHost())
                    {
                        Game1.netSession.netGame.SendUberDead(Game1.netSession.session);
                    }
                }
            }
        }
    }
}
