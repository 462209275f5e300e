// Stand-in for InControl's InControl.PlayerActionSet (own code): named actions read each frame from
// the set's Device.
using System.Collections.Generic;

namespace InControl
{
	public abstract class PlayerActionSet
	{
		readonly List<PlayerAction> _actions = new List<PlayerAction>();
		readonly List<PlayerTwoAxisAction> _twoAxisActions = new List<PlayerTwoAxisAction>();

		protected PlayerActionSet()
		{
			InputManager.ActionSets.Add(this);
		}

		public InputDevice Device { get; set; }

		public PlayerAction CreatePlayerAction(string name)
		{
			// The name is dropped here, whereas InControl keeps it as the action's Name.
			var action = new PlayerAction();
			_actions.Add(action);
			return action;
		}

		public PlayerTwoAxisAction CreateTwoAxisPlayerAction(PlayerAction negativeX, PlayerAction positiveX, PlayerAction negativeY, PlayerAction positiveY)
		{
			var action = new PlayerTwoAxisAction(negativeX, positiveX, negativeY, positiveY);
			_twoAxisActions.Add(action);
			return action;
		}

		/// <summary>
		/// The set stops updating.
		/// </summary>
		public void Destroy()
		{
			InputManager.ActionSets.Remove(this);
		}

		internal void Update()
		{
			foreach (var action in _actions)
				action.Update(Device);
			foreach (var action in _twoAxisActions)
				action.Update();
		}
	}
}
