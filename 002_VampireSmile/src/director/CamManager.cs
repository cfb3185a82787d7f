namespace IxdaRo.director
{
    using global::director;
    using Microsoft.Xna.Framework;
    using IxdaRo;
    using IxdaRo.chars;
    using IxdaRo.debug;
    using IxdaRo.gameRender;
    using IxdaRo.levels;
    using IxdaRo.maps;
    using static IxdaRo.maps.Themes;

    public class CamManager
    {
        public bool twoPlayers;
        private Vector2 monsterOffset;
        private float monsterZoom;
        private float monsterOffsetFrame;
        private Vector2 offsetGoalVec;
        private Vector2 offsetVec;
        private float offsetFrame;
        public Vector2 grabVec;
        public float grabFrame;
        public BossToast bossToast;

        public CamManager()
        {
            this.bossToast = new BossToast();
        }

        public void SetGrabVec(Vector2 vec)
        {
            this.grabVec = vec;
            this.grabFrame = 1f;
        }

        public bool CanSlowAll()
        {
            if (Game1.netSession.IsHost())
            {
                return false;
            }
            if (Game1.netSession.IsClient())
            {
                return false;
            }
            return !this.twoPlayers;
        }

        public void Update(Character[] character, GameMap gameMap, LevelManager levelMgr, KillManager killManager)
        {
            var vector = ScrollManager.scroll;
            float num = 0.016666668f;
            if (Game1.gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.Asylum)
            {
                num *= 2f;
            }
            if (DebugManager.hideChars)
            {
                ScrollManager.scroll += melvelinPort.GetInputStick(0, melvelinPort.InputAction.Move) * num * new Vector2(1f, -1f) * 200f;
                float num2 = melvelinPort.GetInputStick(0, melvelinPort.InputAction.WarpRoll).Y * 0.3f;
                num2 = num2 * num + 1f;
                ScrollManager.zoom *= num2;
                if (ScrollManager.zoom < 0.2f)
                {
                    ScrollManager.zoom = 0.2f;
                }
                if (melvelinPort.GetInputDigital(0, melvelinPort.InputAction.Inventory))
                {
                    DebugManager.hideChars = false;
                }
                Vector2 vector2 = ScrollManager.scroll - vector;
                if (gameMap.liftOn)
                {
                    vector2.Y -= ((gameMap.liftSpeed * num) * 50f);
                }
                GameRender.fogRender.Update(vector2);
            }
            else
            {
                bool zapCharged = false;
                Vector2 vector4 = new Vector2();
                if (this.grabFrame > 0f)
                {
                    this.grabFrame -= num;
                }
                this.twoPlayers = false;
                float maxZoom = 1.6f;
                if ((gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.Dish) && (Game1.gameMap.goryoAlpha <= 0f))
                {
                    maxZoom = 2.2f;
                }
                Vector2 vector5 = new Vector2();
                Vector2 vector6 = new Vector2();
                if (Game1.gameMap.CurMap().xSize == 10)
                {
                    maxZoom = 1.7f;
                }
                if ((Game1.levelMgr.currentTrack == 5) || (Game1.levelMgr.currentTrack == 6))
                {
                    maxZoom = 1.8f;
                }
                int index = 0;
                if (Game1.GetPlayers() == 2)
                {
                    this.twoPlayers = true;
                    if ((Game1.character[0].charUpdate.dyingFrame > 0f) && (Game1.character[1].charUpdate.dyingFrame <= 0f))
                    {
                        this.twoPlayers = false;
                        index = 1;
                    }
                    if ((Game1.character[1].charUpdate.dyingFrame > 0f) && (Game1.character[0].charUpdate.dyingFrame <= 0f))
                    {
                        this.twoPlayers = false;
                        index = 0;
                    }
                }
                if (Game1.netSession.IsHost())
                {
                    this.twoPlayers = false;
                    index = 0;
                }
                if (Game1.netSession.IsClient())
                {
                    this.twoPlayers = false;
                    index = 1;
                }
                Vector2 vector7 = character[index].GetCharUpdate().loc - new Vector2(0f, 40f);
                float num5 = 14f;
                float num6 = 2f;
                if ((((gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.Asylum) || (gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.Escape)) || ((gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.PrisonOut) || gameMap.lichFreakoutMode)) || (Game1.gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.EscapeOut))
                {
                    ScrollManager.camOffsetFrame -= num;
                    if (ScrollManager.camOffsetFrame <= 0f)
                    {
                        ScrollManager.camOffsetFrame = Rand.GetRandomFloat(0.2f, 0.5f);
                        ScrollManager.camOffset = Rand.GetRandomVec2(-30f, 30f, -30f, 30f);
                    }
                    ScrollManager.camZoomFrame -= num;
                    if (ScrollManager.camZoomFrame <= 0f)
                    {
                        ScrollManager.camZoomFrame = Rand.GetRandomFloat(0.2f, 0.5f);
                        ScrollManager.camZoom = Rand.GetRandomFloat(-0.1f, 0.3f);
                    }
                    vector7 += ScrollManager.camOffset;
                    maxZoom = 2f + ScrollManager.camZoom;
                    num5 = 0.8f;
                    num6 = 0.3f;
                    if (gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.EscapeOut)
                    {
                        maxZoom -= 0.8f;
                    }
                }
                if ((gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.Lobby) || (gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.EliteLobby))
                {
                    maxZoom = 1.4f;
                }
                if (gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.BigCloset)
                {
                    maxZoom = 1.1f;
                }
                if (gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.PrisonOut)
                {
                    maxZoom = 1.2f;
                    vector7.X += Rand.GetRandomFloat(-8f, 8f);
                }
                Vector2 vector8 = vector7 - new Vector2(100f, 150f);
                Vector2 vector9 = vector7 + new Vector2(100f, 120f);
                int num7 = 0;
                if (this.twoPlayers)
                {
                    vector7 = ((character[0].GetCharUpdate().netLoc + character[1].GetCharUpdate().netLoc) / 2f) - new Vector2(0f, 40f);
                    for (int num8 = 0; num8 < 2; num8++)
                    {
                        int index2 = num8;
                        if (character[index2].charUpdate.loc.X < vector8.X)
                        {
                            vector8.X = character[index2].charUpdate.netLoc.X;
                        }
                        if (character[index2].charUpdate.loc.Y < vector8.Y)
                        {
                            vector8.Y = character[index2].charUpdate.netLoc.Y;
                        }
                        if (character[index2].charUpdate.loc.X > vector9.X)
                        {
                            vector9.X = character[index2].charUpdate.netLoc.X;
                        }
                        if (character[index2].charUpdate.loc.Y > vector9.Y)
                        {
                            vector9.Y = character[index2].charUpdate.netLoc.Y;
                        }
                    }
                    vector8 -= new Vector2(250f, 50f);
                    vector9 += new Vector2(250f, 50f);
                    var vector3 = vector9 - vector8;
                    vector3.Y *= 1.7777778f;
                    float num9 = vector3.X;
                    if (vector3.Y > vector3.X)
                    {
                        num9 = vector3.Y;
                    }
                    float num10 = 1280f / num9;
                    if (num10 < maxZoom)
                    {
                        maxZoom = num10;
                    }
                }
                if (Game1.gameMap.welnovoDeathFocus)
                {
                    for (int num11 = 0; num11 < character.Length; num11++)
                    {
                        if (character[num11].charMeta == 0x5e)
                        {
                            vector7 = character[num11].charUpdate.loc;
                            maxZoom += Game1.gameMap.welnovoDeathFrame;
                        }
                    }
                }
                bool flag2 = false;
                for (int i = 0; i < character.Length; i++)
                {
                    if ((((character[i].exists && (character[i].team == Character.Team.BadGuys)) && ((character[i].charAnim.animName != character[i].GetMeta().spawn_anim) && !character[i].charUpdate.inactive)) && (character[i].charUpdate.zapCharged > 0f)))
                    {
                        zapCharged = true;
                        vector4 = character[i].charUpdate.loc + new Vector2(0f, -50f);
                    }
                    if (((character[i].exists && (character[i].team == Character.Team.BadGuys)) && ((character[i].charAnim.animName != character[i].GetMeta().spawn_anim) && !character[i].charUpdate.inactive)) && character[i].charUpdate.locked)
                    {
                        flag2 = true;
                        num7++;
                        if (character[i].charUpdate.loc.X < vector8.X)
                        {
                            vector8.X = character[i].charUpdate.loc.X;
                        }
                        if (character[i].charUpdate.loc.Y < vector8.Y)
                        {
                            vector8.Y = character[i].charUpdate.loc.Y;
                        }
                        if (character[i].charUpdate.loc.X > vector9.X)
                        {
                            vector9.X = character[i].charUpdate.loc.X;
                        }
                        if (character[i].charUpdate.loc.Y > vector9.Y)
                        {
                            vector9.Y = character[i].charUpdate.loc.Y;
                        }
                        if (character[i].GetMeta().isGiant)
                        {
                            for (int num19 = 0; num19 < character[i].charRect.hitRect.Length; num19++)
                            {
                                var rectangle = character[i].charRect.hitRect[num19];
                                if (rectangle.Width > 0)
                                {
                                    var num12 = rectangle.Y + character[i].GetMeta().heightMinus;
                                    if (num12 < (int)vector8.Y)
                                    {
                                        vector8.Y = num12;
                                    }
                                }
                            }
                            if ((character[i].GetMeta().fakeTop > 0f) && ((character[i].charUpdate.loc.Y - character[i].GetMeta().fakeTop) < vector8.Y))
                            {
                                vector8.Y = character[i].charUpdate.loc.Y - character[i].GetMeta().fakeTop;
                            }
                        }
                    }
                }
                if ((num7 <= 0) && (!this.twoPlayers && !Game1.gameMap.slavachase))
                {
                    Vector2 vector10 = new Vector2();
                    float num13 = 0f;
                    for (int j = 0; j < character.Length; j++)
                    {
                        if (((character[j].exists && (character[j].team == Character.Team.BadGuys)) && ((character[j].charAnim.animName != character[j].GetMeta().spawn_anim) && !character[j].charUpdate.inactive)) && !character[j].GetMeta().isBox)
                        {
                            if ((((character[j].charUpdate.loc.X > (ScrollManager.scroll.X - 400f)) && (character[j].charUpdate.loc.X < (ScrollManager.scroll.X + 400f))) && ((character[j].charUpdate.loc.Y > (ScrollManager.scroll.Y - 300f)) && (character[j].charUpdate.loc.Y < (ScrollManager.scroll.Y + 300f)))) || character[j].GetMeta().isBoss)
                            {
                                num13 += 1f;
                                vector10 += character[j].charUpdate.loc + new Vector2(0f, -80f);
                                if (character[j].charUpdate.loc.X < vector8.X)
                                {
                                    vector8.X = character[j].charUpdate.loc.X;
                                }
                                if (character[j].charUpdate.loc.X > vector9.X)
                                {
                                    vector9.X = character[j].charUpdate.loc.X;
                                }
                                if (character[j].charUpdate.loc.Y < vector8.Y)
                                {
                                    vector8.Y = character[j].charUpdate.loc.Y;
                                }
                                if (character[j].charUpdate.loc.Y > vector9.Y)
                                {
                                    vector9.Y = character[j].charUpdate.loc.Y;
                                }
                                if (character[j].GetMeta().isDragon)
                                {
                                    maxZoom -= 0.4f;
                                }
                            }
                        }
                    }
                    for (int k = 0; k < Game1.spriteMan.gib.Length; k++)
                    {
                        var gib = Game1.spriteMan.gib[k];
                        if (((gib.exists && !gib.grounded) && (((gib.gibType != 4) && (gib.gibType != 5)) && (gib.gibType != 6))) && (gib.gibType != 3))
                        {
                            num13 += 1f;
                            vector10 += gib.loc;
                            if (gib.loc.X < vector8.X)
                            {
                                vector8.X = gib.loc.X;
                            }
                            if (gib.loc.X > vector9.X)
                            {
                                vector9.X = gib.loc.X;
                            }
                            if (gib.loc.Y < vector8.Y)
                            {
                                vector8.Y = gib.loc.Y;
                            }
                            if (gib.loc.Y > vector9.Y)
                            {
                                vector9.Y = gib.loc.Y;
                            }
                        }
                    }
                    if (num13 > 0f)
                    {
                        vector10 /= num13;
                        maxZoom += 0.2f;
                        float num14 = 160f;
                        float num15 = 100f;
                        vector10 -= vector7;
                        vector10 *= 0.6f;
                        if (vector10.X < -num14)
                        {
                            vector10.X = -num14;
                        }
                        if (vector10.X > num14)
                        {
                            vector10.X = num14;
                        }
                        if (vector10.Y < -num15)
                        {
                            vector10.Y = -num15;
                        }
                        if (vector10.Y > num15)
                        {
                            vector10.Y = num15;
                        }
                        this.monsterOffset += ((vector10 - this.monsterOffset) * num) * 5f;
                        vector7 += this.monsterOffset * this.monsterOffsetFrame;
                        var vector11 = vector9 - vector8;
                        vector11.Y *= 1.7777778f;
                        float num16 = (vector11.Y > vector11.X) ? vector11.Y : vector11.X;
                        if (num16 > 300f)
                        {
                            num16 = (num16 - 300f) / 800f;
                            if (num16 > 0.5f)
                            {
                                num16 = 0.5f;
                            }
                            num16 = 0.5f - num16;
                        }
                        maxZoom += this.monsterOffsetFrame * num16;
                        if (this.monsterOffsetFrame < 1f)
                        {
                            this.monsterOffsetFrame += num;
                        }
                    }
                    else
                    {
                        this.monsterOffset = new Vector2();
                        if (this.monsterOffsetFrame > 0f)
                        {
                            this.monsterOffsetFrame -= num;
                        }
                    }
                }
                if (num7 > 0)
                {
                    vector8 -= new Vector2(90f, 50f);
                    vector9 += new Vector2(90f, 50f);
                    Vector2 vector12 = (vector8 + vector9) / 2f;
                    Vector2 vector13 = vector9 - vector8;
                    vector13.Y *= 1.7777778f;
                    float num17 = vector13.X;
                    if (vector13.Y > vector13.X)
                    {
                        num17 = vector13.Y;
                    }
                    maxZoom = 1280f / num17;
                    vector7 = vector12;
                }
                if (character[0].charAnim.animName == "lie")
                {
                    maxZoom = 2.4f;
                }
                if (!this.twoPlayers)
                {
                    if (!Game1.netSession.IsHost() && !Game1.netSession.IsClient())
                    {
                        for (int l = 0; l < character.Length; l++)
                        {
                            if (character[l].exists && (character[l].charAnim.animName == "groundsawed"))
                            {
                                vector7 = character[l].charUpdate.loc - new Vector2(0f, 30f);
                                maxZoom = 2.4f;
                            }
                        }
                        if ((character[index].charUpdate.airJuggleFrame > 0f) && ((num7 > 0) && !flag2))
                        {
                            maxZoom = 2.4f;
                            vector7 = character[index].GetCharUpdate().loc - new Vector2(0f, 40f);
                        }
                    }
                    if (killManager.killFrame > 0f)
                    {
                        num5 = 12f;
                        if (killManager.victim >= 0)
                        {
                            vector7 = ((vector7 + character[killManager.victim].GetCharUpdate().loc) - new Vector2(0f, 40f)) / 2f;
                            vector7 += Rand.GetRandomVec2(-30f, 30f, -30f, 30f) * killManager.killFrame;
                            if (character[killManager.victim].GetMeta().isGiant)
                            {
                                for (int num20 = 0; num20 < character.Length; num20++)
                                {
                                    if (((int)character[num20].team) == 0)
                                    {
                                        character[num20].charUpdate.etherealFrame = 1f;
                                    }
                                }
                                int y = (int)character[killManager.victim].charUpdate.loc.Y;
                                for (int m = 0; m < character[killManager.victim].charRect.hitRect.Length; m++)
                                {
                                    var rectangle2 = character[killManager.victim].charRect.hitRect[m];
                                    if (rectangle2.Width > 0)
                                    {
                                        if (rectangle2.Bottom < y)
                                        {
                                            y = rectangle2.Bottom;
                                        }
                                    }
                                }
                                vector7.Y = y;
                            }
                            if (Rand.CointToss(0.1f))
                            {
                                QuakeManager.SetBright(0.1f);
                                if ((num > 0f) && (ScrollManager.zoom < 3f))
                                {
                                    ScrollManager.zoom += 0.1f;
                                }
                            }
                        }
                        maxZoom = Rand.GetRandomFloat(3f, 3.8f);
                        if (((int)gameMap.invalidPhase != 0) && ((gameMap.psychoTVFrame > 0f) && (gameMap.psychoTVFrame < 3f)))
                        {
                            maxZoom = Rand.GetRandomFloat(4.6f, 5.5f);
                            vector7.Y += 30f;
                            QuakeManager.SetBright(Rand.GetRandomFloat(0f, 0.4f));
                        }
                    }
                    if (character[index].charUpdate.charGrab.grabbing)
                    {
                        num5 = 12f;
                        maxZoom = 2.4f;
                        bool flag3 = false;
                        for (int n = 0; n < character.Length; n++)
                        {
                            if (character[n].exists && (character[n].charUpdate.charGrab.grabbedByChar == index))
                            {
                                if (Game1.charMeta[character[n].charMeta].isGiant)
                                {
                                    vector7 = (((((character[n].charAnim.charTrigs.grabberLoc - new Vector2(0f, 40f)) * 3f) + character[n].charUpdate.loc) - new Vector2(0f, 40f)) / 4f);
                                    flag3 = true;
                                }
                                else
                                {
                                    vector7 = character[n].charUpdate.loc - new Vector2(0f, 40f);
                                }
                                if (killManager.killFrame > 0f)
                                {
                                    if ((killManager.victim > -1) && !Game1.charMeta[character[n].charMeta].isGiant)
                                    {
                                        vector7 = ((vector7 + character[killManager.victim].GetCharUpdate().loc) - new Vector2(0f, 40f)) / 2f;
                                    }
                                    vector7 += (Rand.GetRandomVec2(-40f, 40f, -40f, 40f) * killManager.killFrame);
                                }
                            }
                        }
                        if (!flag3)
                        {
                            maxZoom = 4f;
                        }
                    }
                    else if ((character[index].charUpdate.charGrab.grabbedByChar > -1) && (this.grabFrame > 0f))
                    {
                        vector7 = this.grabVec + new Vector2(0f, -40f);
                    }
                    for (int num25 = 0; num25 < 2; num25++)
                    {
                        if (character[num25].exists && (character[num25].charUpdate.magic > 0f))
                        {
                            vector7 = character[num25].charUpdate.loc - new Vector2(0f, 40f);
                            maxZoom = 4f;
                            if (character[num25].charUpdate.magicOut > 0f)
                            {
                                maxZoom = Rand.GetRandomFloat(3f, 4f);
                                vector7.X += (character[num25].charUpdate.face - 0.5f) * 200f;
                                vector7 += Rand.GetRandomVec2(-50f, 50f, -50f, 50f);
                            }
                        }
                    }
                }
                if (zapCharged)
                {
                    vector7 = vector4;
                    num5 = 20f;
                    maxZoom = Rand.GetRandomFloat(2f, 3f);
                }
                for (int num26 = 0; num26 < Game1.spriteMan.gib.Length; num26++)
                {
                    if (Game1.spriteMan.gib[num26].exists)
                    {
                        if (Game1.spriteMan.gib[num26].isDragon)
                        {
                            vector7 = Game1.spriteMan.gib[num26].loc + Rand.GetRandomVec2(-50f, 50f, -100f, 0f);
                            num6 *= 2f;
                            maxZoom = Rand.GetRandomFloat(1.5f, 2.5f);
                        }
                        else if (Game1.spriteMan.gib[num26].isMask)
                        {
                            vector7 = Game1.spriteMan.gib[num26].loc + new Vector2(0f, -20f);
                            num6 *= 2f;
                            maxZoom = Rand.GetRandomFloat(3.5f, 4.5f);
                        }
                    }
                }
                if (gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.Dish)
                {
                    num6 *= 0.3f;
                    num5 *= 0.3f;
                }
                if ((gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.Asylum) && Game1.gameMap.slavachase)
                {
                    maxZoom = Rand.GetRandomFloat(2.5f, 4.5f);
                }
                if ((Game1.hud.shopMgr.shop[0].alpha > 0f) && (Game1.hud.shopMgr.shop[1].alpha <= 0f))
                {
                    vector7.X -= Game1.hud.shopMgr.shop[0].alpha * 150f;
                }
                if ((Game1.hud.shopMgr.shop[1].alpha > 0f) && (Game1.hud.shopMgr.shop[0].alpha <= 0f))
                {
                    vector7.X += Game1.hud.shopMgr.shop[1].alpha * 150f;
                }
                if (gameMap.DoorFocus() > -1)
                {
                    var rect = gameMap.CurMap().layer[2].segment[gameMap.DoorFocus()].rect;
                    vector7 = new Vector2((float)rect.Center.X, (float)rect.Center.Y);
                    maxZoom = 1.9f;
                    num5 = 10f;
                }
                vector7 += QuakeManager.QuakeVec();
                if (Game1.soloMgr.active)
                {
                    maxZoom += 0.95f;
                    switch (Game1.soloMgr.currentLights)
                    {
                        case GuitarEdit.guitar.Node.Event.WhiteLights:
                        case GuitarEdit.guitar.Node.Event.RedLights:
                        case GuitarEdit.guitar.Node.Event.BlueLights:
                            maxZoom += 0.2f;
                            break;

                        case GuitarEdit.guitar.Node.Event.BlueSparks:
                        case GuitarEdit.guitar.Node.Event.StrobeLights:
                            maxZoom += 0.4f;
                            vector7 += Rand.GetRandomVec2(-4f, 4f, -4f, 4f);
                            break;

                        case GuitarEdit.guitar.Node.Event.Fire:
                            vector7 += Rand.GetRandomVec2(-10f, 10f, -10f, 10f);
                            maxZoom += 0.4f;
                            break;
                    }
                }
                if (maxZoom < ScrollManager.zoom)
                {
                    num6 *= 2f;
                }
                maxZoom = (-6f + (maxZoom * 0.2f)) + ((maxZoom < 1f) ? ((1f - maxZoom) * -10f) : 0f);
                if (maxZoom < -6f)
                {
                    maxZoom += (((maxZoom - -6f) * 2f));
                }
                if ((gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.Final) && (gameMap.CrazyTransitionInFrame > 0f))
                {
                    if (ScrollManager.zoom < maxZoom)
                    {
                        ScrollManager.zoom *= 1f + (0.7f * num);
                    }
                    else
                    {
                        gameMap.CrazyTransitionInFrame = 0f;
                        QuakeManager.SetBright(0.8f);
                    }
                    vector7 += Rand.GetRandomVec2(-100f, 100f, -100f, 100f);
                }
                else
                {
                    ScrollManager.zoom += ((maxZoom - ScrollManager.zoom) * num) * num6;
                    if (Game1.transMgr.inFrame > 0f)
                    {
                        ScrollManager.zoom = maxZoom;
                    }
                }
                if (!this.twoPlayers)
                {
                    vector5 = ScrollManager.GetScreenLoc(new Vector2(), 1f);
                    vector6 = ScrollManager.GetScreenLoc(new Vector2(gameMap.CurMap().xSize * 64f, gameMap.CurMap().ySize * 64f), 1f);
                    if (vector5.X > 0f)
                    {
                        vector7.X += vector5.X;
                    }
                    if (vector6.X < ScrollManager.screenSize.X)
                    {
                        vector7.X += vector6.X - ((float)ScrollManager.screenSize.X);
                    }
                    if (vector5.Y > 0f)
                    {
                        vector7.Y += vector5.Y;
                    }
                    if (vector6.Y < ScrollManager.screenSize.Y - 100f)
                    {
                        vector7.Y += vector6.Y - (ScrollManager.screenSize.Y - 100f);
                    }
                }
                ScrollManager.scroll += ((vector7 - ScrollManager.scroll) * num) * num5;
                if (Game1.gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.Dish)
                {
                    this.offsetFrame -= num;
                    if (this.offsetFrame < 0f)
                    {
                        this.offsetFrame += Rand.GetRandomFloat(0.2f, 0.5f);
                        this.offsetGoalVec = Rand.GetRandomVec2(-10f, 10f, -10f, 10f);
                    }
                    this.offsetVec += (this.offsetGoalVec - this.offsetVec) * num;
                    ScrollManager.scroll += (this.offsetVec * num) * 20f;
                }
                if (Game1.gameMap.theme.theme == IxdaRo.maps.Themes.ThemeType.Final)
                {
                    this.offsetFrame -= num;
                    if (this.offsetFrame < 0f)
                    {
                        this.offsetFrame += Rand.GetRandomFloat(0.2f, 0.5f);
                        this.offsetGoalVec = Rand.GetRandomVec2(-10f, 10f, -10f, 10f);
                    }
                    this.offsetVec += (this.offsetGoalVec - this.offsetVec) * num;
                    ScrollManager.scroll += (this.offsetVec * num) * 20f;
                }
                if (this.twoPlayers)
                {
                    vector5 = ScrollManager.GetScreenLoc(new Vector2(), 1f);
                    vector6 = ScrollManager.GetScreenLoc(new Vector2(gameMap.CurMap().xSize * 64f, gameMap.CurMap().ySize * 64f), 1f);
                    float num18 = 100f;
                    if (vector5.X > num18)
                    {
                        ScrollManager.scroll.X += ((vector5.X - num18) / ScrollManager.zoom) * num * 10f;
                    }
                    if (vector6.X < (1280f - num18))
                    {
                        ScrollManager.scroll.X -= ((((1280f - num18) - vector6.X)) / ScrollManager.zoom) * num * 10f;
                    }
                }
                this.bossToast.Update();
                if (gameMap.fog && (Game1.gameMap.beadTheme != IxdaRo.maps.GameMap.BeadTheme.ThreeDee))
                {
                    Vector2 vector15 = ScrollManager.scroll - vector;
                    if (gameMap.liftOn)
                    {
                        vector15.Y -= ((gameMap.liftSpeed * num) * 50f);
                    }
                    GameRender.fogRender.Update(vector15);
                }
                if (gameMap.water)
                {
                    GameRender.waterRender.Update(ScrollManager.scroll - vector);
                }
            }
        }
    }
}
