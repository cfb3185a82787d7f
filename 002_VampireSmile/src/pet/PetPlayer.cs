/*
 * Turns one controller's input into flags for a pet character, then steers that character. Update
 * runs every frame, but only reads the stick and buttons while activeFrame is positive; any
 * meaningful input refills activeFrame to ACTIVE_MAX, so the pet goes idle after that much frame
 * time with no input. SetCharKeys reads the same flags. It writes movement into the given CharKeys
 * and also changes the character's state, trajectory, facing and animation directly. PetType
 * chooses the behaviour: the campaign track decides it in the two campaigns, and elsewhere ID 0 is
 * Paka and any other ID is Mordecai.
 */
using Microsoft.Xna.Framework;
using IxdaRo.chars;
using director;
using IxdaRo.ai;
using IxdaRo.maps;
using IxdaRo.levels;
using Microsoft.Xna.Framework.Input;

namespace IxdaRo.pet
{
    public class PetPlayer
    {
        /// <summary>
        /// ID also picks the pet type in PetType outside the two campaigns.
        /// </summary>
        public int ID;
        public int controllerIdx;
        public bool keyLeft;
        public bool keyRight;
        public bool keyJump;
        public bool keyJog;
        public bool keyWalk;
        public Vector2 lVec;
        bool keyChow;
        bool keyPukeHearts;
        bool keyPukeMagic;
        public float chow;
        /// <summary>
        /// The last puke button read in Update sets this. If both buttons are pressed in the same
        /// frame, PUKE_MAGIC wins because it is checked second.
        /// </summary>
        public int pukeType;
        public Vector2 rVec;
        public const int PET_PAKA = 0;
        public const int PET_MORDECAI = 1;

        /// <summary>
        /// ACTIVE_MAX is the refill value for activeFrame and also the vertical steering rate in
        /// SetCharKeys.
        /// </summary>
        const float ACTIVE_MAX = 10;
        public float activeFrame;

        public bool IsActive()
        {
            return activeFrame > 0;
        }

        public void SetCharKeys(Character me,
                                CharKeys keys)
        {
            // The keys are cleared first. Only a Paka gets the four movement flags copied; a
            // Mordecai moves through the trajectory changes below and the right-stick turn hints
            // at the end.
            keys.ClearKeys();
            if (PetType() == PET_PAKA)
            {
                keys.keyLeft = keyLeft;
                keys.keyRight = keyRight;
                keys.keyJog = keyJog;
                keys.keyWalk = keyWalk;
            }
            CharMeta meta = me.GetMeta();

            // Being mounted counts as being on the ground, so a Mordecai riding its owner's head
            // can take off, chow and puke as if it were on the floor.
            if (me.charUpdate.state == CharUpdate.State.Grounded || me.ai.mount)
            {
                // Takeoff needs the landing animation to be over. Then either pet takes off when
                // the left stick Y is above 0.3, and a Mordecai also takes off when left or right
                // is held.
                if ((me.charAnim.animName != meta.land_anim) && (lVec.Y > 0.3f ||
                    (PetType() == PET_MORDECAI && (keyLeft || keyRight))))
                {
                    if (keyLeft)
                    {
                        me.charUpdate.face = 0;
                    }
                    if (keyRight)
                    {
                        me.charUpdate.face = 1;
                    }
                    me.charAnim.SetAnim(meta.takeoff_anim, me.charUpdate);
                    me.charUpdate.state = CharUpdate.State.Airborne;
                    // Example: facing right (1) gives (0.5*100, -100) + (0, -100) = (50, -200);
                    // facing left (0) gives (-50, -200).
                    me.charUpdate.traj = new Vector2((me.charUpdate.face - 0.5f) * 100f,
                                                     -100f) + new Vector2(0,-100);
                    // If the pet is in the lowest 31 percent of the screen and rising, its upward
                    // speed is multiplied by five, so -200 becomes -1000.
                    if (global::director.ScrollManager.GetScreenLoc(me.charUpdate.loc).Y >
                        global::director.ScrollManager.screenSize.Y * 0.69f &&
                        me.charUpdate.traj.Y < 0)
                    {
                        me.charUpdate.traj.Y *= 5;
                    }
                    // Taking off always clears mount, so the pet leaves its owner's head.
                    me.ai.mount = false;
                }
            }
            else
            {
                // Steering only happens in the hover, flight and flight-turn animations. During
                // any other airborne animation the trajectory is left alone.
                if (me.charAnim.animName == me.GetMeta().hover_anim ||
                    me.charAnim.animName == me.GetMeta().flight_anim ||
                    me.charAnim.animName == me.GetMeta().fturn_anim)
                {
                    Vector2 tTraj = me.charUpdate.traj;
                    Vector2 keyTraj = lVec;

                    // The stick becomes a target velocity, and positive stick Y becomes negative
                    // (upward) trajectory. Example: a stick of (1, 0.5) gives a target of (500,
                    // -150).
                    keyTraj.X *= 500;
                    keyTraj.Y *= -300;

                    if (keyTraj.X > 800)
                        keyTraj.X = 800;
                    if (keyTraj.X < -800)
                        keyTraj.X = -800;
                    if (keyTraj.Y > 500)
                        keyTraj.Y = 500;
                    if (keyTraj.Y < -500)
                        keyTraj.Y = -500;
                    // While the turn animation plays, hover and flight do not switch. Otherwise a
                    // target speed beyond 170 (stick past 0.34) flies and anything less hovers.
                    if (me.charAnim.animName != meta.fturn_anim)
                    {
                        if (keyTraj.X > 170 || keyTraj.X < -170)
                        {
                            if (me.charAnim.animName == meta.hover_anim)
                                me.charAnim.SetAnim(meta.flight_anim, me.charUpdate);
                        }
                        else
                        {
                            if (me.charAnim.animName == meta.flight_anim)
                                me.charAnim.SetAnim(meta.hover_anim, me.charUpdate);
                        }
                    }
                    // Each frame the trajectory closes a fraction of the gap to the target. With
                    // frameTime 1/60, X closes about 6.7 percent of the gap and Y about 16.7
                    // percent, because Y uses ACTIVE_MAX instead of 4.
                    me.charUpdate.traj.X += (keyTraj.X - me.charUpdate.traj.X) * FMan.frameTime * 4;
                    me.charUpdate.traj.Y += (keyTraj.Y - me.charUpdate.traj.Y) * FMan.frameTime * ACTIVE_MAX;
                    if (me.charUpdate.traj.X > 0)
                    {
                        me.charUpdate.face = 1;
                    }
                    if (me.charUpdate.traj.X < 0)
                    {
                        me.charUpdate.face = 0;
                    }
                    // The turn animation starts only when X changes sign compared with the
                    // trajectory saved before steering. Starting from an X of exactly zero does
                    // not count.
                    if (((tTraj.X < 0 && me.charUpdate.traj.X >= 0) ||
                        (tTraj.X > 0 && me.charUpdate.traj.X <= 0)))
                    {
                        me.charAnim.SetAnim(meta.fturn_anim, me.charUpdate);
                    }
                    Vector2 screenLoc = ScrollManager.GetScreenLoc(me.charUpdate.loc);
                    float border = 40;
                    if (screenLoc.X < -border && keyTraj.X > 0)
                    {
                        screenLoc.X = -border;
                    }
                    if (screenLoc.Y < -border && keyTraj.Y > 0)
                    {
                        screenLoc.Y = -border;
                    }
                    if (screenLoc.X > ScrollManager.screenSize.X + border && keyTraj.X < 0)
                    {
                        screenLoc.X = ScrollManager.screenSize.X + border;
                    }
                    if (screenLoc.Y > ScrollManager.screenSize.Y + border && keyTraj.Y < 0)
                    {
                        screenLoc.Y = ScrollManager.screenSize.Y + border;
                    }

                    // A Mordecai lands on its owner's head when it comes within 10 units of
                    // headTop (squared distance under 100). It snaps onto that point and sets
                    // mount, but only when headTop.X is positive.
                    if (PetType() == PET_MORDECAI)
                    {
                        AI tAI = me.ai;
                        if (Game1.character[tAI.owner].charUpdate.headTop.X > 0)
                        {
                            if ((Game1.character[tAI.owner].charUpdate.headTop - me.charUpdate.loc).LengthSquared() < 100)
                            {
                                tAI.mount = true;
                                me.charAnim.SetAnim(meta.land_anim, me.charUpdate);
                                me.charUpdate.loc = Game1.character[tAI.owner].charUpdate.headTop;
                            }
                        }
                    }
                }

            }

            // The flying puke holds the pet still in mid-air.
            if (me.charAnim.animName == "fpuke")
            {
                me.charUpdate.traj = new Vector2();
            }


            // Chow and the standing puke need ground or a mount. If both are pressed, the puke
            // animation wins because it is set after chow.
            if (me.charUpdate.state == CharUpdate.State.Grounded || me.ai.mount)
            {
                if (keyChow)
                {
                    me.charAnim.SetAnim("chow", me.charUpdate);
                }
                if (keyPukeMagic || keyPukeHearts)
                {
                    me.charAnim.SetAnim("puke", me.charUpdate);
                }
            }
            else
            {
                if (keyPukeMagic || keyPukeHearts)
                {
                    me.charAnim.SetAnim("fpuke", me.charUpdate);
                }
            }
            // The right stick is passed on as is. When it points against the current facing and
            // neither left nor right is held, a one-frame left or right key is added so the
            // character turns toward it.
            keys.rVec = rVec;
            if (rVec.X < 0)
            {
                if (!keyLeft && !keyRight && me.charUpdate.face == 1)
                {
                    keys.keyLeft = true;
                }
            }
            else if (rVec.X > 0)
            {
                if (!keyLeft && !keyRight && me.charUpdate.face == 0)
                {
                    keys.keyRight = true;
                }
            }
        }
        /// <summary>
        /// Only the per-frame flags and rVec are reset here; lVec, chow and pukeType keep their
        /// values.
        /// </summary>
        void ClearKeys()
        {
            keyLeft = keyRight = keyJog = keyWalk = keyJump = keyChow =
                keyPukeHearts = keyPukeMagic = false;
            rVec = new Vector2();
        }
        public void Update()
        {
            // Input is read only while active. Once activeFrame reaches zero or less, nothing here
            // can make it positive again, so reactivation must come from outside this method.
            if (activeFrame > 0)
            {
                activeFrame -= FMan.frameTime;
                ClearKeys();

                Vector2 stick = melvelinPort.GetInputStick(controllerIdx, melvelinPort.InputAction.Move);

                // Stick X bands work like this: within 0.1 of centre is ignored, 0.1 to 0.4 adds
                // walk, 0.4 to 0.7 adds jog, and beyond 0.7 only the direction is set. Example:
                // -0.5 sets keyLeft and keyJog.
                if (stick.X < -0.1f)
                {
                    keyLeft = true;
                    if (stick.X > -0.4f)
                    {
                        keyWalk = true;
                    }
                    else if (stick.X > -0.7f)
                    {
                        keyJog = true;
                    }
                }
                if (stick.X > 0.1f)
                {
                    keyRight = true;
                    if (stick.X < 0.4f)
                    {
                        keyWalk = true;
                    }
                    else if (stick.X < 0.7f)
                    {
                        keyJog = true;
                    }
                }
                if (melvelinPort.GetInputClicked(controllerIdx, melvelinPort.InputAction.JumpAccept))
                {
                    keyJump = true;
                }
                if (melvelinPort.GetInputClicked(controllerIdx, melvelinPort.InputAction.GrabCancel))
                {
                    keyChow = true;
                }
                if (melvelinPort.GetInputClicked(controllerIdx, melvelinPort.InputAction.Attack))
                {
                    keyPukeHearts = true;
                    pukeType = PUKE_HEALTH;
                }
                if (melvelinPort.GetInputClicked(controllerIdx, melvelinPort.InputAction.StrongSaw))
                {
                    keyPukeMagic = true;
                    pukeType = PUKE_MAGIC;
                }
                lVec = melvelinPort.GetInputStick(controllerIdx, melvelinPort.InputAction.Move);
                
                rVec = melvelinPort.GetInputStick(controllerIdx, melvelinPort.InputAction.WarpRoll);
                // The right stick's Y is inverted before anything uses it.
                rVec.Y = -rVec.Y;

                // A right-stick push past 0.3 keeps the pet active. So do any button, left or
                // right, or a left-stick Y above 0.3.
                if (rVec.LengthSquared() > 0.3f*0.3f)
                {
                    activeFrame = ACTIVE_MAX;
                }
                if (keyLeft || keyRight || keyJump ||
                    keyChow || keyPukeHearts || keyPukeMagic || lVec.Y > 0.3f)
                {
                    activeFrame = ACTIVE_MAX;
                }
            }
        }

        public const int PUKE_HEALTH = 0;
        public const int PUKE_MAGIC = 1;

        public PetPlayer(int idx)
        {
            ID = idx;
        }
        public int PetType()
        {
            // The campaign track decides the pet type first, and ID is only used as a fallback.
            switch (Game1.levelMgr.currentTrack)
            {
                case LevelManager.WELNOVO_CAMPAIGN:
                    return PET_PAKA;
                case LevelManager.DISH_CAMPAIGN:
                    return PET_MORDECAI;
                default:
                    if (ID == 0)
                    {
                        return PET_PAKA;
                    }
                    else
                    {
                        return PET_MORDECAI;
                    }
            }
        }
        internal void Reset()
        {
            // A negative activeFrame makes IsActive false and stops Update from reading the
            // controller.
            activeFrame = -1;
            chow = 0;
        }
    }
}
