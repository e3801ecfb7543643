using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace IronCore4Player
{
    /// <summary>
    /// Keeps current and previous gamepad state for four pads so a press can be detected as a
    /// change between frames.
    /// </summary>
    public class InputState
    {
        public const int MaxInputs = 4;

        public readonly GamePadState[] CurrentGamePadStates;
        public readonly GamePadState[] LastGamePadStates;

        public readonly bool[] GamePadWasConnected;

        public InputState()
        {
            CurrentGamePadStates = new GamePadState[MaxInputs];
            LastGamePadStates = new GamePadState[MaxInputs];

            GamePadWasConnected = new bool[MaxInputs];
        }

        public void Update()
        {
            for (int i = 0; i < MaxInputs; i++)
            {

                // reads new GamePadState into the last positions in gamepad states
                LastGamePadStates[i] = CurrentGamePadStates[i];
                CurrentGamePadStates[i] = GamePad.GetState((PlayerIndex)i);

                // Set connected gamepad options
                if (CurrentGamePadStates[i].IsConnected)
                {
                    GamePadWasConnected[i] = true;
                }
                else if (!CurrentGamePadStates[i].IsConnected)
                {
                    GamePadWasConnected[i] = false;
                }
            }
        }

        /// <summary>
        /// position and speed are passed by reference, so the caller's player moves and keeps
        /// the clamped results.
        /// </summary>
        public void UpdatePlayerMovement(PlayerIndex playerIndex, ref Vector2 position, ref Vector2 speed)
        {
            int i = (int)playerIndex;

            // Reading the pad again only refreshes this frame's state; the last state is left to
            // Update, so IsNewButtonPress for this pad still sees new presses.
            CurrentGamePadStates[i] = GamePad.GetState(playerIndex);

            // Used to compensate for inverted values in XNA thumsticks on Y axis
            Vector2 flip = new Vector2(1, -1);

            // Method for updating player move based off thumsticks
            speed += CurrentGamePadStates[i].ThumbSticks.Left * flip * 0.75f;

            // Adjust the player's position.
            position += speed;

            // Apply some friction to bring the player to a halt.
            speed *= 0.9f;


            // Border Left and Right
            if (position.X < 150)     // 150 is about equal with half the ship .... Left
                position.X = 150;     // Processor 360 shifts 1 to right using floats

            // Border Top 
            if (position.Y < 360)
                position.Y = 360;

            // Border Right
            if (position.X > 1130)  //1130 is about equal with half the ship .... Right
                position.X = 1130;  // Processor 360 shifts 1 to left using floats

            // Border Bottom
            if (position.Y > 550)
                position.Y = 550;
        }

        /// <summary>
        /// Returns true if a new key press has occurred, in other words a key was
        /// not pressed last frame, but is pressed this frame. Can determine what 
        /// player did the pressing or let any play trigger it.
        /// </summary>
        /// <param name="button">Button to check.</param>
        /// <param name="controllingPlayer">
        /// Optional specifier for which player to read input for. If this is 
        /// null, it will read input from any playerindex. The controlling
        /// player is set by the out playerIndex.
        /// </param>
        /// <param name="playerIndex">
        /// Will be set to the index of the gamepad pressing the buttons.
        /// </param>
        public bool IsNewButtonPress(Buttons button, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
        {
            if (controllingPlayer.HasValue)
            {
                // read input from a specifed player
                playerIndex = controllingPlayer.Value;

                int i = (int)playerIndex;
                return (CurrentGamePadStates[i].IsButtonDown(button) && LastGamePadStates[i].IsButtonUp(button));
            }

            // read input from any player
            return IsNewButtonPress(button, PlayerIndex.One, out playerIndex) ||
                   IsNewButtonPress(button, PlayerIndex.Two, out playerIndex) ||
                   IsNewButtonPress(button, PlayerIndex.Three, out playerIndex) ||
                   IsNewButtonPress(button, PlayerIndex.Four, out playerIndex);
        }

        /// <summary>
        /// Returns true if other players buttons are up while one is clicking.
        /// </summary>
        /// <param name="button">Button to press.</param>
        /// <param name="otherPlayer1">Player to check.</param>
        /// <param name="otherPlayer2">Player to check.</param>
        /// <param name="otherPlayer3">Player to check.</param>
        public bool IsOtherButtonsUp(Buttons button, PlayerIndex otherPlayer1, PlayerIndex otherPlayer2,
                                                                                PlayerIndex otherPlayer3)
        {
            if ((CurrentGamePadStates[(int)otherPlayer1].IsButtonUp(button)) &&
               (CurrentGamePadStates[(int)otherPlayer2].IsButtonUp(button)) &&
               (CurrentGamePadStates[(int)otherPlayer3].IsButtonUp(button)))
                return true;
            return false;
        }
    }
}
