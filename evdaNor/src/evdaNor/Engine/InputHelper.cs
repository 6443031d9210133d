/*
 * Keeps the previous and current gamepad state for one player, so callers can ask for new presses,
 * held buttons, releases and per-frame changes of sticks and triggers. Update must be called once
 * per frame: it moves the current snapshot to last and reads a fresh one for the player index.
 * Stick values come back with Y negated.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace evdaNor.Engine
{
    public class InputHelper
    {
        private GamePadState _lastGamepadState;
        private GamePadState _currentGamepadState;

        /// <summary>
        /// Read from MainData.controllingPlayer when the helper is constructed; later changes to
        /// that field do not reach it.
        /// </summary>
        PlayerIndex _index = MainData.controllingPlayer;

        /// <summary>
        /// Becomes true on the first Update call; the Index setter uses it so that only helpers
        /// that have already been polled are refreshed.
        /// </summary>
        private bool refreshData;

        public void Update()
        {
            if (!refreshData)
            {
                refreshData = true;
            }

            _lastGamepadState = _currentGamepadState;
            _currentGamepadState = GamePad.GetState(_index);
        }

        public GamePadState LastGamepadState
        {
            get { return _lastGamepadState; }
        }

        public GamePadState CurrentGamepadState
        {
            get { return _currentGamepadState; }
        }

        public PlayerIndex Index
        {
            get { return _index; }
            set
            {
                _index = value;
                if (refreshData)
                {
                    // Two updates make both snapshots come from the new player, so a button held
                    // on the old pad does not show up as a new press or a release.
                    Update();
                    Update();
                }
            }
        }

        public Vector2 LeftStickPosition
        {
            get
            {
                GamePadThumbSticks gamePad = _currentGamepadState.ThumbSticks;

                // Y is negated so that pushing the stick up gives a negative value, matching
                // screen coordinates where Y grows downward.
                return new Vector2(gamePad.Left.X, -CurrentGamepadState.ThumbSticks.Left.Y);
            }
        }

        public Vector2 RightStickPosition
        {
            get
            {
                GamePadThumbSticks gamePad = _currentGamepadState.ThumbSticks;

                return new Vector2(gamePad.Right.X, -_currentGamepadState.ThumbSticks.Right.Y);
            }
        }

        public Vector2 LeftStickVelocity
        {
            get
            {
                Vector2 vel;
                
                GamePadThumbSticks gamePad = _currentGamepadState.ThumbSticks;

                // Change since the last Update; for example, Left.X moving from 0.2 to 0.5 gives
                // 0.3, and Y is negated as for the position.
                vel = gamePad.Left - _lastGamepadState.ThumbSticks.Left;
                return new Vector2(vel.X, -vel.Y);
            }
        }

        public Vector2 RightStickVelocity
        {
            get
            {
                Vector2 vel;
                
                GamePadThumbSticks gamePad = _currentGamepadState.ThumbSticks;

                vel = gamePad.Right - _lastGamepadState.ThumbSticks.Right;
                return new Vector2(vel.X, -vel.Y);
            }
        }

        public float LeftTriggerPosition
        {
            get { return _currentGamepadState.Triggers.Left; }
        }

        public float RightTriggerPosition
        {
            get { return _currentGamepadState.Triggers.Right; }
        }

        public float LeftTriggerVelocity
        {
            get
            {
                GamePadTriggers trigger = _currentGamepadState.Triggers;

                // Positive while the trigger is being pressed further, negative while it is being
                // released.
                return trigger.Left - _lastGamepadState.Triggers.Left;
            }
        }

        public float RightTriggerVelocity
        {
            get
            {
                GamePadTriggers trigger = _currentGamepadState.Triggers;

                return trigger.Right - _lastGamepadState.Triggers.Right; 
            }
        }

        public bool ExitRequested
        {
            get
            {
                // Both buttons must be down in the last snapshot and in the current one.
                return (IsCurPress(Buttons.Start) && IsCurPress(Buttons.Back));
            }
        }

        public bool IsNewPress(Buttons button)
        {
            // True only on the first frame the button is down: up in the last snapshot and down in
            // the current one.
            return (_lastGamepadState.IsButtonUp(button) && _currentGamepadState.IsButtonDown(button));
        }

        public bool IsCurPress(Buttons button)
        {
            return (_lastGamepadState.IsButtonDown(button) && _currentGamepadState.IsButtonDown(button));
        }

        public bool IsOldPress(Buttons button)
        {
            return (_lastGamepadState.IsButtonDown(button) && _currentGamepadState.IsButtonUp(button));
        }
    }
}
