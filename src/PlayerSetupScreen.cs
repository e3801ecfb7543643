/*
 * Runs the four-slot player setup screen: each active update refreshes which gamepads are
 * connected, then lets a connected pad join with A, mark ready with the left shoulder button and
 * step back one stage with B. Draw shows each slot's icon, name and ready mark, plus a countdown.
 * Slot state lives in static arrays and counters that the static members and the public InGame
 * flags share, and LoadContent must run before Update or Draw because it creates those arrays and
 * textures. When every joined player is ready, StartGame counts down 5000 ms and switches to
 * FadeOut; Update then fades to black and sets the next screen through ScreenManager.currScreen.
 * In trial mode at most two slots can join, and Start on any pad leads to the marketplace, a
 * message box or the sign-in pane.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace IronCore4Player
{
    /// <summary>
    /// Indexes 0 to 3 of every per-slot array match PlayerIndex.One to Four, so slot i is driven
    /// only by gamepad i.
    /// </summary>
    public class PlayerSetupScreen
    {
        GraphicsDeviceManager graphics;
        /// <summary>
        /// Static and public, so the fade state is shared across instances and survives between
        /// visits; FadeOut completion sets it back to FadeIn for the next time the screen is shown.
        /// </summary>
        public static ScreenState currState;
        /// <summary>
        /// Opacity of the black overlay drawn last by Draw: 1 is fully black, 0 lets the screen
        /// show through untouched.
        /// </summary>
        float alpha;
        #region Sprites
        Texture2D background;
        Texture2D purchaseText;
        Rectangle fullScreenRect;
        /// <summary>
        /// Only its texture and position are used; its position also anchors the countdown bar that
        /// replaces it while the countdown runs.
        /// </summary>
        BasicObject setupBar;
        BasicObject startingBar;
        /// <summary>
        /// Holds six sprites: indexes 0 to 3 are the per-slot ship icons, 4 marks a connected pad
        /// that has not joined, 5 marks a slot with no pad.
        /// </summary>
        BasicObject[] playerIcons;
        BasicObject[] playerBoxes;
        /// <summary>
        /// Top-left draw positions of the four ship icons, used only once a slot has joined.
        /// </summary>
        Vector2 P1, P2, P3, P4;
        /// <summary>
        /// One ready sprite per slot, each with its own fixed position set in LoadContent.
        /// </summary>
        BasicObject[] readyIcons;
        #endregion

        #region Text
        SpriteFont nameFont, countFont;
        /// <summary>
        /// Static so ManagePlayerNames can refresh it each update and Draw can measure and print
        /// it; an entry keeps its last value while its pad is disconnected.
        /// </summary>
        static string[] playerNames;
        /// <summary>
        /// Each position is the horizontal centre of a name, because Draw uses half the text width
        /// as the origin.
        /// </summary>
        Vector2[] namePositions;
        /// <summary>
        /// Recomputed every Draw from the current names, so a gamertag replacing "Player N" is
        /// re-centred at once.
        /// </summary>
        Vector2 P1NameOrigin, P2NameOrigin, P3NameOrigin, P4NameOrigin;
        #endregion

        #region PlayerStuff
        /// <summary>
        /// Each slot moves through connected, then joined, then ready; a slot can only be joined
        /// when connected and only be ready when joined, and losing the pad clears both later
        /// stages.
        /// </summary>
        static bool[] playerConnected, playerJoined, playerReady;
        /// <summary>
        /// Starts at 0.5 and is only read and written by WaitForDelay and ResetDelay.
        /// </summary>
        double delayTimer;
        /// <summary>
        /// True while every joined player is ready; Draw then swaps the setup bar for the countdown
        /// bar.
        /// </summary>
        static bool startGameTimer;
        /// <summary>
        /// Milliseconds left before the game starts. StartGame resets it to 5000 whenever the ready
        /// condition breaks, and FadeOut completion reads it to pick the next screen.
        /// </summary>
        static double startTimer = 5000;
        #endregion

        #region Ints
        /// <summary>
        /// Kept equal to the number of true entries in playerJoined and playerReady: every place
        /// that flips a flag adjusts its counter in the same step, and StartGame compares the two
        /// counters rather than scanning the arrays.
        /// </summary>
        static int playersJoinedCount, playersReadyCount;
        #endregion

        /// <summary>
        /// Polled once per active update; its connection flags are read before its Update call, and
        /// its button-press queries afterwards.
        /// </summary>
        InputState inputState = new InputState();

        #region InGame bools
        /// <summary>
        /// Public static per-slot flags set when a slot becomes ready and cleared when it stops
        /// being ready or loses its pad.
        /// </summary>
        public static bool player1_InGame, player2_InGame, player3_InGame, player4_InGame;
        #endregion

        #region PlayerIndex
        /// <summary>
        /// Passed as out arguments to every button query, so each query overwrites them; the Start
        /// branches then pass the value to CanPurchaseContent and the Guide calls.
        /// </summary>
        PlayerIndex player1, player2, player3, player4;
        #endregion

        /// <summary>
        /// Update and Draw branch on this: FadeIn lightens the overlay, Active handles input,
        /// FadeOut darkens and then leaves the screen.
        /// </summary>
        public enum ScreenState
        {
            FadeIn,
            Active,
            FadeOut
        }

        /// <summary>
        /// Only stores the device manager; all content and state are created later by LoadContent.
        /// </summary>
        public PlayerSetupScreen(GraphicsDeviceManager graphics)
        {
            this.graphics = graphics;
        }

        /// <summary>
        /// Resets the screen to a fresh fade-in with no players joined or ready, so it can be
        /// called again each time the screen is entered.
        /// </summary>
        public void LoadContent(Game Game)
        {
            // Alpha 1 with FadeIn means the first frames are fully black and lighten from there.
            currState = ScreenState.FadeIn;
            alpha = 1;
            nameFont = Game.Content.Load<SpriteFont>("Fonts/font22");
            countFont = Game.Content.Load<SpriteFont>("Fonts/font32");
            background = Game.Content.Load<Texture2D>("Backgrounds/background");
            // Copies the shared full-screen rectangle so the background fills the same area that
            // the fade overlay covers.
            fullScreenRect = Game1.SCREEN_RECT;
            setupBar = new BasicObject(Game, "Sprites/playerSetupBar");
            setupBar.position = new Vector2(0, 559);
            startingBar = new BasicObject(Game, "Sprites/startingSetupBar");
            // Restores the countdown and both counters as well, so a previous visit's values
            // cannot carry over.
            delayTimer = 0.5;
            startTimer = 5000;
            playersJoinedCount = 0;
            playersReadyCount = 0;

            #region Player Sprites
            // The fixed order here is what Draw's indexes 0 to 5 rely on.
            playerIcons = new BasicObject[6];
            playerIcons[0] = new BasicObject(Game, "Sprites/shipIcon1");
            playerIcons[1] = new BasicObject(Game, "Sprites/shipIcon2");
            playerIcons[2] = new BasicObject(Game, "Sprites/shipIcon3");
            playerIcons[3] = new BasicObject(Game, "Sprites/shipIcon4");
            playerIcons[4] = new BasicObject(Game, "Sprites/yesPlayer");
            playerIcons[5] = new BasicObject(Game, "Sprites/noPlayer");
            playerBoxes = new BasicObject[4];
            // Four box sprites from one texture; Draw places them by index rather than by their
            // own positions.
            for (int i = 0; i < 4; i++)
            {
                playerBoxes[i] = new BasicObject(Game, "Sprites/playerBox");
            }
            purchaseText = Game.Content.Load<Texture2D>("Sprites/purchaseText");

            // Per-slot icon positions differ in y, so each ship sits where its own art fits the
            // box.
            P1 = new Vector2(165, 193);
            P2 = new Vector2(394, 247);
            P3 = new Vector2(669, 227);
            P4 = new Vector2(920, 215);

            // New arrays start all false; the loop below sets them false again explicitly.
            playerConnected = new bool[4];
            playerJoined = new bool[4];
            playerReady = new bool[4];

            readyIcons = new BasicObject[4];
            for (int i = 0; i < 4; i++)
            {
                readyIcons[i] = new BasicObject(Game, "Sprites/ready");
                playerConnected[i] = false;
                playerJoined[i] = false;
                playerReady[i] = false;
            }
            // Each ready icon's x lines up under its slot's box.
            readyIcons[0].position = new Vector2(178, 500);
            readyIcons[1].position = new Vector2(433, 500);
            readyIcons[2].position = new Vector2(689, 500);
            readyIcons[3].position = new Vector2(945, 500);

            // Default names shown until a signed-in gamertag is found for a connected pad.
            playerNames = new string[4];
            namePositions = new Vector2[4];
            playerNames[0] = "Player 1";
            playerNames[1] = "Player 2";
            playerNames[2] = "Player 3";
            playerNames[3] = "Player 4";
            namePositions[0] = new Vector2(251, 90);
            namePositions[1] = new Vector2(511, 90);
            namePositions[2] = new Vector2(766, 90);
            namePositions[3] = new Vector2(1025, 90);
            #endregion

            #region PlayerIndexes
            // Starting values only; the first button query for each slot overwrites them.
            player1 = PlayerIndex.One;
            player2 = PlayerIndex.Two;
            player3 = PlayerIndex.Three;
            player4 = PlayerIndex.Four;
            #endregion

            #region InGame bools
            // Cleared here so no slot counts as in game until it is marked ready on this visit.
            player1_InGame = false;
            player2_InGame = false;
            player3_InGame = false;
            player4_InGame = false;
            #endregion

            // Starts with the setup bar shown instead of the countdown bar.
            startGameTimer = false;
            // Supplies the single button used by the purchase-related message boxes that
            // BeginShowMessageBox shows.
            messageBoxOptions.Add("OK");
        }

        /// <summary>
        /// Only the Active state reads input; during both fades the screen ignores pads, which
        /// keeps startTimer unchanged while FadeOut runs.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            if (currState == ScreenState.Active)
            {
                // Syncs each slot with its pad before any input is handled, so HandleInput never
                // acts on a slot whose pad is gone.
                for (int i = 0; i < 4; i++)
                {
                    if (inputState.GamePadWasConnected[i] == true)
                        playerConnected[i] = true;
                    else
                        playerConnected[i] = false;
                    // A pad that is not connected can be neither joined nor ready, so both flags
                    // are cleared together, with the counts and the slot's InGame flag. A slot
                    // must be connected to join and joined to ready.
                    if (playerConnected[i] == false)
                    {
                        // Counters are lowered only for flags that are currently true, which keeps
                        // them equal to the flag counts; for example, a joined but not ready slot
                        // that loses its pad lowers only playersJoinedCount.
                        if (playerJoined[i])
                            playersJoinedCount--;
                        if (playerReady[i])
                            playersReadyCount--;
                        playerJoined[i] = false;
                        playerReady[i] = false;
                        if (i == 0) player1_InGame = false;
                        else if (i == 1) player2_InGame = false;
                        else if (i == 2) player3_InGame = false;
                        else player4_InGame = false;
                    }
                }
                // The input snapshot is refreshed before HandleInput, so new button presses are
                // judged against this frame's state.
                inputState.Update();
                HandleInput(gameTime);
                // Runs after input handling; it only touches names, so its order relative to
                // joining affects only which name Draw shows this frame.
                ManagePlayerNames();
            }
            else if (currState == ScreenState.FadeIn)
            {
                // LoadContent sets alpha to 1, so the screen fades in from black over about 100
                // updates. It is then clamped and the screen becomes Active.
                alpha -= 0.01f;
                if (alpha < 0)
                {
                    alpha = 0;
                    currState = ScreenState.Active;
                }
            }
            else if (currState == ScreenState.FadeOut)
            {
                // Mirrors the fade-in: about 100 updates of 0.01 take the overlay from clear to
                // fully black before the screen is left.
                alpha += 0.01f;
                if (alpha > 1)
                {
                    alpha = 1;
                    // Switched back to FadeIn so the next visit starts with a fade from black.
                    currState = ScreenState.FadeIn;

                    // StartGame triggers FadeOut only once the countdown has run out, and the
                    // countdown does not move during the fade, so a value at or below zero here
                    // means the game is starting.
                    if (startTimer <= 0)
                    {
                        ScreenManager.currScreen = ScreenManager.Screen.ControlsScreen;
                    }
                    else
                        ScreenManager.currScreen = ScreenManager.Screen.MainMenu;
                }
            }
        }

        /// <summary>
        /// Draws back to front: background, bars and boxes, per-slot icons, ready marks, trial
        /// text, names, the countdown, then the fade overlay on top.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            #region ShiitTonOfDrawing
            // Stretched to the full-screen rectangle.
            spriteBatch.Draw(background, fullScreenRect, Color.White);
            // The setup bar and the countdown bar share one position, so only one is drawn at a
            // time.
            if (!startGameTimer)
                spriteBatch.Draw(setupBar.texture, setupBar.position, Color.White);
            for (int i = 0; i < 4; i++)
            {
                // Boxes are spaced 256 pixels apart starting at x 127, giving x 127, 383, 639 and
                // 895 for slots 0 to 3.
                spriteBatch.Draw(playerBoxes[i].texture, new Vector2(127 + (256 * i), 72), Color.White);
            }
            #region PlayerIcons
            // Each slot shows exactly one icon: the slot's own ship once joined, the index 4
            // sprite when a pad is connected but not joined, and the index 5 sprite when no pad is
            // connected.
            if (playerJoined[0])
                spriteBatch.Draw(playerIcons[0].texture, P1, Color.White);
            else if (playerConnected[0] && !playerJoined[0])
                spriteBatch.Draw(playerIcons[4].texture, new Vector2(193, 268), Color.White);
            else if (!playerConnected[0])
                spriteBatch.Draw(playerIcons[5].texture, new Vector2(193, 268), Color.White);

            if (playerJoined[1])
                spriteBatch.Draw(playerIcons[1].texture, P2, Color.White);
            else if (playerConnected[1] && !playerJoined[1])
                spriteBatch.Draw(playerIcons[4].texture, new Vector2(450, 268), Color.White);
            else if (!playerConnected[1])
                spriteBatch.Draw(playerIcons[5].texture, new Vector2(450, 268), Color.White);

            if (playerJoined[2])
                spriteBatch.Draw(playerIcons[2].texture, P3, Color.White);
            else if (playerConnected[2] && !playerJoined[2])
                spriteBatch.Draw(playerIcons[4].texture, new Vector2(705, 268), Color.White);
            else if (!playerConnected[2])
                spriteBatch.Draw(playerIcons[5].texture, new Vector2(705, 268), Color.White);

            if (playerJoined[3])
                spriteBatch.Draw(playerIcons[3].texture, P4, Color.White);
            else if (playerConnected[3] && !playerJoined[3])
                spriteBatch.Draw(playerIcons[4].texture, new Vector2(964, 268), Color.White);
            else if (!playerConnected[3])
                spriteBatch.Draw(playerIcons[5].texture, new Vector2(964, 268), Color.White);
            #endregion

            // Ready marks are drawn only for ready slots; since ready requires joined, they always
            // appear over a ship icon.
            for (int i = 0; i < 4; i++)
            {
                if (playerReady[i])
                    spriteBatch.Draw(readyIcons[i].texture, readyIcons[i].position, Color.White);
            }

            // In trial mode, once two slots have joined, every unjoined slot gets the purchase
            // text, because HandleInput refuses further joins there.
            if (Guide.IsTrialMode)
            {
                if (!playerJoined[0] && playersJoinedCount == 2)
                {
                    spriteBatch.Draw(purchaseText, new Vector2(152, 160), Color.White);
                }
                if (!playerJoined[1] && playersJoinedCount == 2)
                {
                    spriteBatch.Draw(purchaseText, new Vector2(409, 160), Color.White);
                }
                if (!playerJoined[2] && playersJoinedCount == 2)
                {
                    spriteBatch.Draw(purchaseText, new Vector2(664, 160), Color.White);
                }
                if (!playerJoined[3] && playersJoinedCount == 2)
                {
                    spriteBatch.Draw(purchaseText, new Vector2(920, 160), Color.White);
                }
            }


            // Using half the measured width as the x origin centres each name on its namePositions
            // entry; for example, a 120-pixel-wide name drawn at x 251 spans x 191 to 311.
            P1NameOrigin = new Vector2(nameFont.MeasureString(playerNames[0]).X / 2, 0);
            P2NameOrigin = new Vector2(nameFont.MeasureString(playerNames[1]).X / 2, 0);
            P3NameOrigin = new Vector2(nameFont.MeasureString(playerNames[2]).X / 2, 0);
            P4NameOrigin = new Vector2(nameFont.MeasureString(playerNames[3]).X / 2, 0);
            // Names appear only for joined slots, even though they are refreshed for every
            // connected slot.
            if (playerJoined[0])
            {
                spriteBatch.DrawString(nameFont, playerNames[0], namePositions[0], Color.White, 0, P1NameOrigin, 1, SpriteEffects.None, 1);
            }
            if (playerJoined[1])
            {
                spriteBatch.DrawString(nameFont, playerNames[1], namePositions[1], Color.White, 0, P2NameOrigin, 1, SpriteEffects.None, 1);
            }
            if (playerJoined[2])
            {
                spriteBatch.DrawString(nameFont, playerNames[2], namePositions[2], Color.White, 0, P3NameOrigin, 1, SpriteEffects.None, 1);
            }
            if (playerJoined[3])
            {
                spriteBatch.DrawString(nameFont, playerNames[3], namePositions[3], Color.White, 0, P4NameOrigin, 1, SpriteEffects.None, 1);
            }

            // The countdown shows whole seconds rounded up, so 4200 ms shows 5 and 800 ms shows 1;
            // it never shows 0, because StartGame switches to FadeOut as soon as the time reaches
            // zero.
            if (startGameTimer)
            {
                // Centres the digits horizontally on x 640, and vertically within the countdown
                // bar, by taking the bar's top y plus half its height and subtracting half the
                // text height.
                Vector2 barOrigin = new Vector2(640 - countFont.MeasureString(Math.Ceiling((startTimer / 1000)).ToString()).X / 2,
                    setupBar.position.Y + startingBar.texture.Height / 2 - countFont.MeasureString(Math.Ceiling((startTimer / 1000)).ToString()).Y / 2);
                // Drawn at the setup bar's position, taking its place for as long as the countdown
                // runs.
                spriteBatch.Draw(startingBar.texture, setupBar.position, Color.White);
                spriteBatch.DrawString(countFont, Math.Ceiling((startTimer / 1000)).ToString(), barOrigin, Color.Black);
            }
            #endregion ShiitTonOfDrawing

            // Both fade states draw the same overlay; only the direction alpha moves in differs,
            // so in Active nothing covers the screen.
            if (currState == ScreenState.FadeIn)
                FadeBackBufferToBlack(spriteBatch, alpha);
            else if (currState == ScreenState.FadeOut)
                FadeBackBufferToBlack(spriteBatch, alpha);
        }

        /// <summary>
        /// Handles input in stages for every slot: trial-mode Start purchasing, A to join, the left
        /// shoulder button to ready, and B to step back. It ends by calling StartGame, so the
        /// countdown sees this frame's joins and readies.
        /// </summary>
        void HandleInput(GameTime gameTime)
        {
            // Same Start handling as HandlePurchasing, run inline on this instance's fields.
            if (Guide.IsTrialMode)
            {
                // Any pad's fresh Start press in trial mode starts the purchase flow for that
                // pad's player.
                if (inputState.IsNewButtonPress(Buttons.Start, PlayerIndex.One, out player1))
                {
                    // With the right to buy, the marketplace opens directly; otherwise the branch
                    // below decides between a message and sign-in.
                    if (CanPurchaseContent(player1))
                    {
                        Guide.ShowMarketplace(player1);
                    }
                    else
                    {
                        // A signed-in player without purchase rights gets an alert;
                        // BeginShowMessageBox returns at once, and with null callback and state
                        // nothing handles the result.
                        if (Gamer.SignedInGamers[player1] != null)
                        {
                            Guide.BeginShowMessageBox(
                                "Xbox Live Account Required",
                                "A Xbox Live account is required to purchase content.",
                                messageBoxOptions, 0, MessageBoxIcon.Alert,
                                null, null);
                        }
                        else
                        {
                            // Asks for sign-in with one pane and only online profiles allowed,
                            // since CanPurchaseContent needs a signed-in gamer.
                            Guide.ShowSignIn(1, true);
                        }
                    }
                }
                if (inputState.IsNewButtonPress(Buttons.Start, PlayerIndex.Two, out player2))
                {
                    if (CanPurchaseContent(player2))
                    {
                        Guide.ShowMarketplace(player2);
                    }
                    else
                    {
                        if (Gamer.SignedInGamers[player2] != null)
                        {
                            Guide.BeginShowMessageBox(
                                "Xbox Live Account Required",
                                "A Xbox Live account is required to purchase content.",
                                messageBoxOptions, 0, MessageBoxIcon.Alert,
                                null, null);
                        }
                        else
                        {
                            Guide.ShowSignIn(1, true);
                        }
                    }
                }
                if (inputState.IsNewButtonPress(Buttons.Start, PlayerIndex.Three, out player3))
                {
                    if (CanPurchaseContent(player3))
                    {
                        Guide.ShowMarketplace(player3);
                    }
                    else
                    {
                        if (Gamer.SignedInGamers[player3] != null)
                        {
                            Guide.BeginShowMessageBox(
                                "Xbox Live Account Required",
                                "A Xbox Live account is required to purchase content.",
                                messageBoxOptions, 0, MessageBoxIcon.Alert,
                                null, null);
                        }
                        else
                        {
                            Guide.ShowSignIn(1, true);
                        }
                    }
                }
                if (inputState.IsNewButtonPress(Buttons.Start, PlayerIndex.Four, out player4))
                {
                    if (CanPurchaseContent(player4))
                    {
                        Guide.ShowMarketplace(player4);
                    }
                    else
                    {
                        if (Gamer.SignedInGamers[player4] != null)
                        {
                            Guide.BeginShowMessageBox(
                                "Xbox Live Account Required",
                                "A Xbox Live account is required to purchase content.",
                                messageBoxOptions, 0, MessageBoxIcon.Alert,
                                null, null);
                        }
                        else
                        {
                            Guide.ShowSignIn(1, true);
                        }
                    }
                }
            }

            // Each handler below sets this false after acting; it is only read by the if right
            // below, before any handler runs.
            bool joinVar = true;
            if (joinVar)
            {
                #region P1 and C1 Join/Leave
                // A slot can join only while its pad is connected and it has not joined yet; each
                // join plays the select sound and raises playersJoinedCount by one.
                if (!playerJoined[0] && playerConnected[0])
                {
                    // Outside trial mode any number of connected slots may join.
                    if (Guide.IsTrialMode == false)
                    {
                        if (inputState.IsNewButtonPress(Buttons.A, PlayerIndex.One, out player1))
                        {
                            ScreenManager.select.Play();
                            playerJoined[0] = true;
                            playersJoinedCount++;
                            joinVar = false;
                        }
                    }
                    else if (Guide.IsTrialMode == true && playersJoinedCount < 2)
                    {
                        // In trial mode the playersJoinedCount < 2 check caps joining at two
                        // slots; a third pad's A press is ignored.
                        if (inputState.IsNewButtonPress(Buttons.A, PlayerIndex.One, out player1))
                        {
                            ScreenManager.select.Play();
                            playerJoined[0] = true;
                            playersJoinedCount++;
                            joinVar = false;
                        }
                    }
                }
                #endregion

                #region P2 and C2 Join/Leave
                if (!playerJoined[1] && playerConnected[1])
                {
                    if (Guide.IsTrialMode == false)
                    {
                        if (inputState.IsNewButtonPress(Buttons.A, PlayerIndex.Two, out player2))
                        {
                            ScreenManager.select.Play();
                            playerJoined[1] = true;
                            playersJoinedCount++;
                            joinVar = false;
                        }
                    }
                    else if (Guide.IsTrialMode == true && playersJoinedCount < 2)
                    {
                        if (inputState.IsNewButtonPress(Buttons.A, PlayerIndex.Two, out player2))
                        {
                            ScreenManager.select.Play();
                            playerJoined[1] = true;
                            playersJoinedCount++;
                            joinVar = false;
                        }
                    }
                }
                #endregion

                #region P3 and C3 Join/Leave
                if (!playerJoined[2] && playerConnected[2])
                {
                    if (Guide.IsTrialMode == false)
                    {
                        if (inputState.IsNewButtonPress(Buttons.A, PlayerIndex.Three, out player3))
                        {
                            ScreenManager.select.Play();
                            playerJoined[2] = true;
                            playersJoinedCount++;
                            joinVar = false;
                        }
                    }
                    else if (Guide.IsTrialMode == true && playersJoinedCount < 2)
                    {
                        if (inputState.IsNewButtonPress(Buttons.A, PlayerIndex.Three, out player3))
                        {
                            ScreenManager.select.Play();
                            playerJoined[2] = true;
                            playersJoinedCount++;
                            joinVar = false;
                        }
                    }
                }
                #endregion

                #region P4 and C4 Join/Leave
                if (!playerJoined[3] && playerConnected[3])
                {
                    if (Guide.IsTrialMode == false)
                    {
                        if (inputState.IsNewButtonPress(Buttons.A, PlayerIndex.Four, out player4))
                        {
                            ScreenManager.select.Play();
                            playerJoined[3] = true;
                            playersJoinedCount++;
                            joinVar = false;
                        }
                    }
                    else if (Guide.IsTrialMode == true && playersJoinedCount < 2)
                    {
                        if (inputState.IsNewButtonPress(Buttons.A, PlayerIndex.Four, out player4))
                        {
                            ScreenManager.select.Play();
                            playerJoined[3] = true;
                            playersJoinedCount++;
                            joinVar = false;
                        }
                    }
                }
                #endregion

                #region Player Ready
                // Readying needs a joined, not yet ready slot; it raises playersReadyCount and
                // sets that slot's public InGame flag together.
                if (playerJoined[0] && !playerReady[0])
                {
                    if (inputState.IsNewButtonPress(Buttons.LeftShoulder, PlayerIndex.One, out player1))
                    {
                        ScreenManager.element.Play();
                        playerReady[0] = true;
                        playersReadyCount++;
                        player1_InGame = true;
                        joinVar = false;
                    }
                }
                if (playerJoined[1] && !playerReady[1])
                {
                    if (inputState.IsNewButtonPress(Buttons.LeftShoulder, PlayerIndex.Two, out player2))
                    {
                        ScreenManager.element.Play();
                        playerReady[1] = true;
                        playersReadyCount++;
                        player2_InGame = true;
                        joinVar = false;
                    }
                }
                if (playerJoined[2] && !playerReady[2])
                {
                    if (inputState.IsNewButtonPress(Buttons.LeftShoulder, PlayerIndex.Three, out player3))
                    {
                        ScreenManager.element.Play();
                        playerReady[2] = true;
                        playersReadyCount++;
                        player3_InGame = true;
                        joinVar = false;
                    }
                }
                if (playerJoined[3] && !playerReady[3])
                {
                    if (inputState.IsNewButtonPress(Buttons.LeftShoulder, PlayerIndex.Four, out player4))
                    {
                        ScreenManager.element.Play();
                        playerReady[3] = true;
                        playersReadyCount++;
                        player4_InGame = true;
                        joinVar = false;
                    }
                }
                #endregion

                #region Disconnection/BackButton
                // B undoes one stage per press, checked in order: leave the screen, leave the
                // game, or stop being ready. The else-if chain means a ready slot needs two
                // presses to fully leave.
                if (playerConnected[0])
                {
                    if (inputState.IsNewButtonPress(Buttons.B, PlayerIndex.One, out player1))
                    {
                        // The pad recorded as MainMenuScreen.MenuController returns to the main
                        // menu only while its own slot has not joined, so a joined controller
                        // first has to unjoin.
                        if (MainMenuScreen.MenuController == PlayerIndex.One && playerJoined[0] == false)
                        {
                            ScreenManager.enemyLaser.Play();
                            GameData.IndexSet = false;
                            ScreenManager.currScreen = ScreenManager.Screen.MainMenu;
                        }
                        else if (playerJoined[0] && playerReady[0] == false)
                        {
                            // Unjoining is allowed only when not ready, so playerReady can never
                            // be true for an unjoined slot.
                            ScreenManager.enemyLaser.Play();
                            playerJoined[0] = false;
                            playersJoinedCount--;
                        }
                        else if (playerJoined[0] && playerReady[0] == true)
                        {
                            // Stopping being ready keeps the slot joined, and it also clears its
                            // InGame flag so the two stay in step.
                            ScreenManager.enemyLaser.Play();
                            playerReady[0] = false;
                            playersReadyCount--;
                            player1_InGame = false;
                        }
                        joinVar = false;
                    }
                }
                if (playerConnected[1])
                {
                    if (inputState.IsNewButtonPress(Buttons.B, PlayerIndex.Two, out player2))
                    {
                        if (MainMenuScreen.MenuController == PlayerIndex.Two && playerJoined[1] == false)
                        {
                            ScreenManager.enemyLaser.Play();
                            GameData.IndexSet = false;
                            ScreenManager.currScreen = ScreenManager.Screen.MainMenu;
                        }
                        else if (playerJoined[1] && playerReady[1] == false)
                        {
                            ScreenManager.enemyLaser.Play();
                            playerJoined[1] = false;
                            playersJoinedCount--;
                        }
                        else if (playerJoined[1] && playerReady[1] == true)
                        {
                            ScreenManager.enemyLaser.Play();
                            playerReady[1] = false;
                            playersReadyCount--;
                            player2_InGame = false;
                        }
                        joinVar = false;
                    }
                }
                if (playerConnected[2])
                {
                    if (inputState.IsNewButtonPress(Buttons.B, PlayerIndex.Three, out player3))
                    {
                        if (MainMenuScreen.MenuController == PlayerIndex.Three && playerJoined[2] == false)
                        {
                            ScreenManager.enemyLaser.Play();
                            GameData.IndexSet = false;
                            ScreenManager.currScreen = ScreenManager.Screen.MainMenu;
                        }
                        else if (playerJoined[2] && playerReady[2] == false)
                        {
                            ScreenManager.enemyLaser.Play();
                            playerJoined[2] = false;
                            playersJoinedCount--;
                        }
                        else if (playerJoined[2] && playerReady[2] == true)
                        {
                            ScreenManager.enemyLaser.Play();
                            playerReady[2] = false;
                            playersReadyCount--;
                            player3_InGame = false;
                        }
                        joinVar = false;
                    }
                }
                if (playerConnected[3])
                {
                    if (inputState.IsNewButtonPress(Buttons.B, PlayerIndex.Four, out player4))
                    {
                        if (MainMenuScreen.MenuController == PlayerIndex.Four && playerJoined[3] == false)
                        {
                            ScreenManager.enemyLaser.Play();
                            GameData.IndexSet = false;
                            // This slot's menu exit also clears ScreenManager.DataResetComplete
                            // before returning to the main menu.
                            ScreenManager.DataResetComplete = false;
                            ScreenManager.currScreen = ScreenManager.Screen.MainMenu;
                        }
                        else if (playerJoined[3] && playerReady[3] == false)
                        {
                            ScreenManager.enemyLaser.Play();
                            playerJoined[3] = false;
                            playersJoinedCount--;
                        }
                        else if (playerJoined[3] && playerReady[3] == true)
                        {
                            ScreenManager.enemyLaser.Play();
                            playerReady[3] = false;
                            playersReadyCount--;
                            player4_InGame = false;
                        }
                        joinVar = false;
                    }
                }
                #endregion
            }

            // Called after every join, ready and back change so the countdown always compares this
            // frame's counters.
            StartGame(gameTime);
        }

        /// <summary>
        /// Shows a signed-in gamertag for each connected slot, or its default name; slots without a
        /// pad keep whatever name they last had.
        /// </summary>
        void ManagePlayerNames()
        {
            // When the signed-in collection is missing, every slot falls back to its default name.
            if (Gamer.SignedInGamers != null)
            {
                // Each slot is looked up by its own PlayerIndex, so slot 0 only ever shows the
                // gamertag signed in on pad one.
                if (playerConnected[0])
                {
                    if (Gamer.SignedInGamers[PlayerIndex.One] != null)
                        playerNames[0] = Gamer.SignedInGamers[PlayerIndex.One].Gamertag;
                    else
                        playerNames[0] = "Player 1";
                }

                if (playerConnected[1])
                {
                    if (Gamer.SignedInGamers[PlayerIndex.Two] != null)
                        playerNames[1] = Gamer.SignedInGamers[PlayerIndex.Two].Gamertag;
                    else
                        playerNames[1] = "Player 2";
                }

                if (playerConnected[2])
                {
                    if (Gamer.SignedInGamers[PlayerIndex.Three] != null)
                        playerNames[2] = Gamer.SignedInGamers[PlayerIndex.Three].Gamertag;
                    else
                        playerNames[2] = "Player 3";
                }

                if (playerConnected[3])
                {
                    if (Gamer.SignedInGamers[PlayerIndex.Four] != null)
                        playerNames[3] = Gamer.SignedInGamers[PlayerIndex.Four].Gamertag;
                    else
                        playerNames[3] = "Player 4";
                }
            }
            else
            {
                playerNames[0] = "Player 1";
                playerNames[1] = "Player 2";
                playerNames[2] = "Player 3";
                playerNames[3] = "Player 4";
            }
        }

        /// <summary>
        /// Runs the countdown: it ticks only while at least one slot is joined and every joined
        /// slot is ready, and otherwise stays reset to 5000 ms.
        /// </summary>
        void StartGame(GameTime gameTime)
        {
            // For example, two joined and two ready counts down; if one then presses B, ready
            // becomes 1 against 2 joined and the next call resets the timer.
            if (playersJoinedCount == playersReadyCount && playersReadyCount != 0)
            {
                startGameTimer = true;
                // Time comes from the frame's elapsed game time, so the countdown lasts 5000 ms of
                // game time whatever the frame rate.
                startTimer -= gameTime.ElapsedGameTime.TotalMilliseconds;
            }
            else if (playersJoinedCount != playersReadyCount || playersReadyCount == 0)
            {
                // The reset hides the countdown bar and restarts the full five seconds, so a fresh
                // all-ready state always starts from 5 again.
                startGameTimer = false;
                startTimer = 5000;
            }
            // Checked on every call; once the timer reaches zero or less the screen fades out, and
            // during FadeOut StartGame is no longer called.
            if (startTimer <= 0)
            {
                currState = ScreenState.FadeOut;
            }
        }

        /// <summary>
        /// Subtracts the frame's elapsed milliseconds from delayTimer until it is zero or less, all
        /// within one call; from 0.5 with a 16.7 ms frame, one pass leaves -16.2.
        /// </summary>
        void WaitForDelay(GameTime gameTime)
        {
            while (delayTimer > 0)
            {
                delayTimer -= gameTime.ElapsedGameTime.TotalMilliseconds;
            }
        }

        /// <summary>
        /// Puts delayTimer back to its LoadContent value of 0.5.
        /// </summary>
        void ResetDelay()
        {
            delayTimer = 0.5;
        }

        /// <summary>
        /// Draws one black rectangle over the whole screen; Color.Black scaled by alpha gives a
        /// fully black cover at 1 and nothing visible at 0.
        /// </summary>
        public void FadeBackBufferToBlack(SpriteBatch spriteBatch, float alpha)
        {
            spriteBatch.Draw(ScreenManager.blankTexture, Game1.SCREEN_RECT, Color.Black * alpha);
        }

        /// <summary>
        /// Static, so every call that shows a message box shares one list of button labels.
        /// </summary>
        public static List<string> messageBoxOptions = new List<string>();

        /// <summary>
        /// Returns true only when a gamer is signed in on that pad and their privileges allow
        /// buying content; a pad with no gamer returns false.
        /// </summary>
        public static bool CanPurchaseContent(PlayerIndex player)
        {
            SignedInGamer gamer = Gamer.SignedInGamers[player];

            // The null check must come first, since Privileges is read from the gamer object.
            if (gamer != null && gamer.Privileges.AllowPurchaseContent == true)
            {
                return (true);
            }
            return (false);
        }

        /// <summary>
        /// Static form of the Start-button purchase flow at the top of HandleInput, working on a
        /// caller-supplied InputState. The PlayerIndex parameters are value copies, so the out
        /// writes below change only these locals, never the caller's variables.
        /// </summary>
        public static void HandlePurchasing(InputState inputState, PlayerIndex player1, PlayerIndex player2, PlayerIndex player3, PlayerIndex player4)
        {
            // Does nothing outside trial mode; inside it, each pad with a fresh Start press is
            // handled on its own, so two pads pressing in one call both go through the flow.
            if (Guide.IsTrialMode)
            {
                // Like HandleInput, the result is the marketplace when purchase is allowed, an
                // alert for a signed-in player who cannot buy, or the one-pane, online-only
                // sign-in.
                if (inputState.IsNewButtonPress(Buttons.Start, PlayerIndex.One, out player1))
                {
                    if (CanPurchaseContent(player1))
                    {
                        Guide.ShowMarketplace(player1);
                    }
                    else
                    {
                        if (Gamer.SignedInGamers[player1] != null)
                        {
                            Guide.BeginShowMessageBox(
                                "Xbox Live Account Required",
                                "A Xbox Live account is required to purchase content.",
                                messageBoxOptions, 0, MessageBoxIcon.Alert,
                                null, null);
                        }
                        else
                        {
                            Guide.ShowSignIn(1, true);
                        }
                    }
                }
                if (inputState.IsNewButtonPress(Buttons.Start, PlayerIndex.Two, out player2))
                {
                    if (CanPurchaseContent(player2))
                    {
                        Guide.ShowMarketplace(player2);
                    }
                    else
                    {
                        if (Gamer.SignedInGamers[player2] != null)
                        {
                            Guide.BeginShowMessageBox(
                                "Xbox Live Account Required",
                                "A Xbox Live account is required to purchase content.",
                                messageBoxOptions, 0, MessageBoxIcon.Alert,
                                null, null);
                        }
                        else
                        {
                            Guide.ShowSignIn(1, true);
                        }
                    }
                }
                if (inputState.IsNewButtonPress(Buttons.Start, PlayerIndex.Three, out player3))
                {
                    if (CanPurchaseContent(player3))
                    {
                        Guide.ShowMarketplace(player3);
                    }
                    else
                    {
                        if (Gamer.SignedInGamers[player3] != null)
                        {
                            Guide.BeginShowMessageBox(
                                "Xbox Live Account Required",
                                "A Xbox Live account is required to purchase content.",
                                messageBoxOptions, 0, MessageBoxIcon.Alert,
                                null, null);
                        }
                        else
                        {
                            Guide.ShowSignIn(1, true);
                        }
                    }
                }
                if (inputState.IsNewButtonPress(Buttons.Start, PlayerIndex.Four, out player4))
                {
                    if (CanPurchaseContent(player4))
                    {
                        Guide.ShowMarketplace(player4);
                    }
                    else
                    {
                        if (Gamer.SignedInGamers[player4] != null)
                        {
                            Guide.BeginShowMessageBox(
                                "Xbox Live Account Required",
                                "A Xbox Live account is required to purchase content.",
                                messageBoxOptions, 0, MessageBoxIcon.Alert,
                                null, null);
                        }
                        else
                        {
                            Guide.ShowSignIn(1, true);
                        }
                    }
                }
            }
        }
    }
}
