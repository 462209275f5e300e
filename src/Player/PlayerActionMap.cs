/*
 * Defines a player's gamepad actions as an InControl action set, plus a factory that binds them to
 * default controller inputs. The constructor only creates the named actions and builds the two
 * stick actions from directional actions. Bindings are attached only by the static factory, so a
 * map made with plain new has none until something else adds them. The left-stick directions also
 * accept the D-pad, which gives two physical sources for the same movement.
 */
using InControl;

namespace Player
{
    public class PlayerActionMap : PlayerActionSet
    {
        public PlayerAction Button1;
        public PlayerAction Button2;
        public PlayerAction Button3;
        public PlayerAction Button4;
        public PlayerAction LeftBumper;
        public PlayerAction RightBumper;
        public PlayerAction LeftTrigger;
        public PlayerAction RightTrigger;

        public PlayerAction LSLeft;
        public PlayerAction LSRight;
        public PlayerAction LSUp;
        public PlayerAction LSDown;

        public PlayerAction RSLeft;
        public PlayerAction RSRight;
        public PlayerAction RSUp;
        public PlayerAction RSDown;

        public PlayerOneAxisAction ForwardMovement;
        public PlayerOneAxisAction SideMovement;
        public PlayerTwoAxisAction LStick;
        public PlayerTwoAxisAction RStick;

        /// <summary>
        /// The directional actions must exist before a two-axis action can be built from them, so
        /// the four-way actions are created first and the sticks last.
        /// </summary>
        public PlayerActionMap()
        {
            Button1 = CreatePlayerAction("Button1");
            Button2 = CreatePlayerAction("Button2");
            Button3 = CreatePlayerAction("Button3");
            Button4 = CreatePlayerAction("Button4");
            LeftBumper = CreatePlayerAction("LeftBumper");
            RightBumper = CreatePlayerAction("RightBumper");
            LeftTrigger = CreatePlayerAction("LeftTrigger");
            RightTrigger = CreatePlayerAction("RightTrigger");

            LSLeft = CreatePlayerAction("LSLeft");
            LSRight = CreatePlayerAction("LSRight");
            LSUp = CreatePlayerAction("LSUp");
            LSDown = CreatePlayerAction("LSDown");

            RSLeft = CreatePlayerAction("RSLeft");
            RSRight = CreatePlayerAction("RSRight");
            RSUp = CreatePlayerAction("RSUp");
            RSDown = CreatePlayerAction("RSDown");

            // The arguments run negative X, positive X, negative Y, positive Y, so LSLeft pulls X
            // toward -1 and LSUp pushes Y toward +1. Swapping LSDown and LSUp would invert
            // vertical movement.
            LStick = CreateTwoAxisPlayerAction(LSLeft, LSRight, LSDown, LSUp);
            RStick = CreateTwoAxisPlayerAction(RSLeft, RSRight, RSDown, RSUp);
        }

        /// <summary>
        /// Each call builds a new action set and binds it, so every caller gets its own separately
        /// bound instance.
        /// </summary>
        public static PlayerActionMap CreateWithDefaultBindings()
        {
            var playerActions = new PlayerActionMap();
            playerActions.Button1.AddDefaultBinding(InputControlType.Action1);
            playerActions.Button2.AddDefaultBinding(InputControlType.Action2);
            playerActions.Button3.AddDefaultBinding(InputControlType.Action3);
            playerActions.Button4.AddDefaultBinding(InputControlType.Action4);
            playerActions.LeftBumper.AddDefaultBinding(InputControlType.LeftBumper);
            playerActions.RightBumper.AddDefaultBinding(InputControlType.RightBumper);
            playerActions.LeftTrigger.AddDefaultBinding(InputControlType.LeftTrigger);
            playerActions.RightTrigger.AddDefaultBinding(InputControlType.RightTrigger);

            playerActions.LSUp.AddDefaultBinding(InputControlType.LeftStickUp);
            playerActions.LSDown.AddDefaultBinding(InputControlType.LeftStickDown);
            playerActions.LSLeft.AddDefaultBinding(InputControlType.LeftStickLeft);
            playerActions.LSRight.AddDefaultBinding(InputControlType.LeftStickRight);

            // The D-pad is a second binding on the same left-stick directions, so pressing DPadUp
            // activates LSUp and moves LStick's Y upward just as tilting the stick would.
            playerActions.LSUp.AddDefaultBinding(InputControlType.DPadUp);
            playerActions.LSDown.AddDefaultBinding(InputControlType.DPadDown);
            playerActions.LSLeft.AddDefaultBinding(InputControlType.DPadLeft);
            playerActions.LSRight.AddDefaultBinding(InputControlType.DPadRight);

            playerActions.RSUp.AddDefaultBinding(InputControlType.RightStickUp);
            playerActions.RSDown.AddDefaultBinding(InputControlType.RightStickDown);
            playerActions.RSLeft.AddDefaultBinding(InputControlType.RightStickLeft);
            playerActions.RSRight.AddDefaultBinding(InputControlType.RightStickRight);

            return playerActions;
        }
    }
}
