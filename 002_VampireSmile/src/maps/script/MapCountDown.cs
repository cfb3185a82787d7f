/*
 * Runs a level timer as a small state machine. Start moves it to counting with a time budget, and
 * Update drains that budget only while gameplay is live. It ends in fail when the budget drops
 * below zero, or in success when EndCountDown is called first. Reset returns it to inactive but
 * leaves countDownFrame as it was; the next Start overwrites it.
 */
using System;

namespace IxdaRo.maps.script
{
    public class MapCountDown
    {
        public const int STATE_INACTIVE = 0;
        public const int STATE_COUNTING = 1;
        public const int STATE_SUCCESS = 2;
        public const int STATE_FAIL = 3;

        public float countDownFrame;
        public int state;

        public void Reset()
        {
            state = STATE_INACTIVE;
        }

        public void Start(float time)
        {
            state = STATE_COUNTING;
            countDownFrame = time;
        }

        public Boolean GetActive()
        {
            return state == STATE_COUNTING;
        }

        public void Update()
        {
            if (state == STATE_INACTIVE) { return; }
            if (Game1.hud.IsEndLevel()) { return; }
            if (Game1.hud.IsArcadeIn()) { return; }
            if (GameState.state == GameState.State.Menu) { return; }

            // Time only drains while no scene is playing and neither the inventory nor the shop is
            // open. The earlier returns also freeze the timer at level end, in the arcade and in
            // the menu.
            if (!Game1.sceneMgr.playing && !Game1.hud.invMgr.IsActive() && !Game1.hud.shopMgr.IsActive())
            {
                switch (state)
                {
                    case STATE_INACTIVE:
                        break;
                    case STATE_COUNTING:
                        countDownFrame -= FMan.frameTime;
                        if (countDownFrame < 0)
                        {
                            // Fail is a final state here, because Update only acts while counting.
                            state = STATE_FAIL;
                        }
                        break;
                }
            }
        }

        public void EndCountDown()
        {
            // Only a running count can succeed, so a call after fail, or before Start, changes
            // nothing.
            if (state == STATE_COUNTING) { state = STATE_SUCCESS; }
        }

        public Boolean GetSuccess()
        {
            return state == STATE_SUCCESS;
        }

        public Boolean GetFail()
        {
            return state == STATE_FAIL;
        }

    }
}
