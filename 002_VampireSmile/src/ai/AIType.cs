/*
 * Drives AI-controlled characters through per-type Update hooks. Neko makes one character follow
 * another, its owner, in two modes chosen by its current animation. In a hover, flight-turn or
 * flight animation it steers each frame toward a point above the owner and may switch to a "jhit"
 * animation near a grounded owner. Otherwise it stays on the ground, using ai.frame as a timer,
 * takes off when the owner is hidden or far away, and picks follow jobs around the owner when the
 * timer runs out. Y grows downward, as the off-screen test shows.
 */
using System;
using Microsoft.Xna.Framework;
using IxdaRo.chars;

namespace IxdaRo.ai
{
    public class AIType
    {
        /// <summary>
        /// Base hook; a type that does not override it leaves the AI and the characters unchanged.
        /// </summary>
        public virtual void Update(AI ai, Character[] c)
        {
        }
    }

    public class Neko : AIType
    {
        /// <summary>
        /// c is indexed by ai.ID for this character and by ai.owner for the character it follows.
        /// </summary>
        public override void Update(AI ai, Character[] c)
        {
            // Cleared on every call, so this type never leaves the AI marked as a charger.
            ai.charger = false;
            Character me = c[ai.ID];
            CharMeta meta = me.GetMeta();
            // Facing from before this frame's steering, used below to detect a turn.
            int face = me.charUpdate.face;
            Vector2 screenLoc = global::director.ScrollManager.GetScreenLoc(me.charUpdate.loc, 1.0f);
            // More than 40 below the bottom edge, or more than 10 past either side, counts as off
            // screen. A character not in its hover or flight animation is then put into hover and
            // made airborne, so the flight branch below pulls it back.
            if (screenLoc.Y > global::director.ScrollManager.screenSize.Y + 40.0f || screenLoc.X < -10.0f || screenLoc.X > global::director.ScrollManager.screenSize.X + 10.0f)
            {
                if (me.charAnim.animName != meta.hover_anim && me.charAnim.animName != meta.flight_anim)
                {
                    me.charAnim.SetAnim(meta.hover_anim, me.charUpdate);
                    me.charUpdate.state = CharUpdate.State.Airborne;
                }
            }
            
            if (me.charAnim.animName == meta.hover_anim || me.charAnim.animName == meta.fturn_anim || me.charAnim.animName == meta.flight_anim)
            {
                // Requires the owner to be lower than this character (larger Y), grounded, and
                // visible from it.
                if (c[ai.owner].charUpdate.loc.Y - c[ai.ID].charUpdate.loc.Y > 0.0f && c[ai.owner].charUpdate.state == CharUpdate.State.Grounded && IxdaRo.Game1.spriteMan.CheckVis(me.charUpdate.loc, c[ai.owner].charUpdate.loc, IxdaRo.Game1.gameMap.CurMap()))
                {
                    float dX = Math.Abs(c[ai.owner].charUpdate.loc.X - c[ai.ID].charUpdate.loc.X);
                    float dY = Math.Abs(c[ai.owner].charUpdate.loc.Y - c[ai.ID].charUpdate.loc.Y);
                    // Requires the owner within 100 on both axes, and all four points 40 away
                    // diagonally to be clear of map collision. For example, an owner 60 to the
                    // right and 80 below passes the distance test.
                    if (dX < 100.0f && dY < 100.0f && 
                        !IxdaRo.Game1.gameMap.CurMap().TestCol(me.charUpdate.loc + new Vector2(-40.0f, -40.0f)) &&
                        !IxdaRo.Game1.gameMap.CurMap().TestCol(me.charUpdate.loc + new Vector2(40.0f, -40.0f)) &&
                        !IxdaRo.Game1.gameMap.CurMap().TestCol(me.charUpdate.loc + new Vector2(-40.0f, 40.0f)) &&
                        !IxdaRo.Game1.gameMap.CurMap().TestCol(me.charUpdate.loc + new Vector2(40.0f, 40.0f)))
                    {
                        me.charAnim.SetAnim("jhit", me.charUpdate);
                    }
                }

                if (me.charAnim.animName != "jhit")
                {
                    // Target is a point 100 above the owner, taken as an offset from this
                    // character and clamped to ±800 across and ±500 up or down.
                    Vector2 vTarg = c[ai.owner].charUpdate.loc + new Vector2(0.0f, -100.0f) - me.charUpdate.loc;
                    if (vTarg.X > 800.0f)
                    {
                        vTarg.X = 800.0f;
                    }
                    if (vTarg.X < -800.0f)
                    {
                        vTarg.X = -800.0f;
                    }
                    if (vTarg.Y > 500.0f)
                    {
                        vTarg.Y = 500.0f;
                    }
                    if (vTarg.Y < -500.0f)
                    {
                        vTarg.Y = -500.0f;
                    }
                   
                    if (me.charAnim.animName != meta.fturn_anim)
                    {
                        // More than 170 away horizontally switches hover to flight, and within 170
                        // switches flight back to hover. Nothing changes while a flight turn is
                        // playing.
                        if (vTarg.X > 170.0f || vTarg.X < -170.0f)
                        {
                            if (me.charAnim.animName == meta.hover_anim)
                            {
                                me.charAnim.SetAnim(meta.flight_anim, me.charUpdate);
                            }
                        }
                        else
                        {
                            if (me.charAnim.animName == meta.flight_anim)
                            {
                                me.charAnim.SetAnim(meta.hover_anim, me.charUpdate);
                            }
                        }
                    }
                   

                    // Blend factor for easing the trajectory toward vTarg. Once frameTime is 1/90
                    // or more, the factor is 1 and the trajectory is set straight to vTarg; e.g.
                    // frameTime 1/60 gives 1.5, which is capped to 1.
                    float dT = FMan.frameTime * 90.0f;
                    if (dT > 1.0f)
                    {
                        dT = 1.0f;
                    }
                    me.charUpdate.traj.X += (vTarg.X - me.charUpdate.traj.X) * dT;
                    me.charUpdate.traj.Y += (vTarg.Y - me.charUpdate.traj.Y) * dT;

                    // Facing follows the sign of the horizontal trajectory, 1 for positive and 0
                    // for negative; a zero trajectory keeps the current facing.
                    if (me.charUpdate.traj.X > 0.0f)
                    {
                        me.charUpdate.face = 1;
                    }
                    if (me.charUpdate.traj.X < 0.0f)
                    {
                        me.charUpdate.face = 0;
                    }
                    // During a flight turn the facing from before this frame is restored.
                    // Otherwise a change of facing starts the turn animation.
                    if (me.charAnim.animName == meta.fturn_anim)
                    {
                        me.charUpdate.face = face;
                    }
                    else
                    {
                        if (me.charUpdate.face != face)
                        {
                            me.charAnim.SetAnim(meta.fturn_anim, me.charUpdate);
                        }
                    }
                }

                // While flying, the job is held at idle with the timer at 0.1, so the ground
                // branch starts from 0.1 when this character next leaves the flight animations.
                ai.job = AI.JOB_IDLE;
                ai.frame = 0.1f;
            }
            else
            {
                float dX = Math.Abs(c[ai.owner].charUpdate.loc.X - c[ai.ID].charUpdate.loc.X);
                // When more than 250 away horizontally, the timer is capped at 0.5.
                if (dX > 250.0f && ai.frame > 0.5f)
                {
                    ai.frame = 0.5f;
                }
                float upFrame = ai.frame + FMan.frameTime;
                // The take-off check runs in three cases: one more frameTime would carry the timer
                // past a whole number (e.g. 0.98 plus 0.05 gives 1.03), the owner is over 250
                // away, or this character is more than 300 above the owner.
                if ((int)upFrame != (int)ai.frame || dX > 250.0f || me.charUpdate.loc.Y < c[ai.owner].charUpdate.loc.Y - 300.0f)
                {
                    if (!IxdaRo.Game1.spriteMan.CheckVis(c[ai.ID].charUpdate.loc, c[ai.owner].charUpdate.loc, IxdaRo.Game1.gameMap.CurMap()) || me.charUpdate.loc.Y > c[ai.owner].charUpdate.loc.Y + 200.0f || dX > 250.0f)
                    {
                        // Take-off only starts while the owner is grounded. The launch trajectory
                        // is (face - 0.5) * 100 across and -100 up, so face 1 gives (50, -100) and
                        // face 0 gives (-50, -100).
                        if (c[ai.owner].charUpdate.state == CharUpdate.State.Grounded)
                        {
                            me.charAnim.SetAnim(meta.takeoff_anim, me.charUpdate);
                            me.charUpdate.state = CharUpdate.State.Airborne;
                            me.charUpdate.traj = new Vector2(((float)me.charUpdate.face - 0.5f) * 100.0f, -100.0f);
                        }
                    }
                }
                // When the timer runs out, an owner more than 40 to either side sets the follow
                // target 100 past the owner on that side. The SetJob and timer assignment after
                // both checks run in every case, so the timer is always left between 1 and 5.
                if (ai.frame < 0.0f)
                {
                    if (c[ai.owner].charUpdate.loc.X > c[ai.ID].charUpdate.loc.X + 40.0f)
                    {
                        ai.SetJob(AI.JOB_FOLLOW_TARG, Rand.GetRandomFloat(1.0f, 2.0f), c);
                        ai.frame = Rand.GetRandomFloat(0.5f, 1.0f);
                        ai.vTarg.X = c[ai.owner].charUpdate.loc.X + 100.0f;
                    }
                    if (c[ai.owner].charUpdate.loc.X < c[ai.ID].charUpdate.loc.X - 40.0f)
                    {
                        ai.SetJob(AI.JOB_FOLLOW_TARG, Rand.GetRandomFloat(1.0f, 2.0f), c);
                        ai.frame = Rand.GetRandomFloat(0.5f, 1.0f);
                        ai.vTarg.X = c[ai.owner].charUpdate.loc.X - 100.0f;
                    }
                    ai.SetJob(AI.JOB_FOLLOW_TARG, Rand.GetRandomFloat(1.0f, 2.0f), c);
                    ai.frame = Rand.GetRandomFloat(1.0f, 5.0f);
                }
            }
        }
    }
}
