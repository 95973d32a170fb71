/*
 * Pairs each action's display name with an integer token, and builds a list of four actions whose
 * tokens 0 to 3 equal their list positions.
 */
using System;
using System.Collections.Generic;

namespace Actions {
	internal class TAction {
		public string Name;
		public int Token;
		public TAction(string Name, int Token) {
			this.Name = Name;
			this.Token = Token;
		}

		/// <summary>
		/// Returning the name lets list controls display the action directly.
		/// </summary>
		public override string ToString() {
			return Name;
		}
	}

	internal class TActionList : List<TAction> {
		public TActionList() : base() {
			Add(new TAction("Send URI String", 0));
			Add(new TAction("Send NDEF Message", 1));
			Add(new TAction("Read NDEF Message", 2));
			Add(new TAction("Read TAGs", 3));
		}
	}

}
