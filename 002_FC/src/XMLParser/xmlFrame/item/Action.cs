/*
 * Named action kinds that print as their text via ToString.
 */
namespace XMLParser.xmlFrame.item
{
	public class Action
	{
		private string action = "";
		public Action(string actionName)
		{
			action = actionName;
		}
		/// <summary>
		/// Equality is by reference, so compare against these shared instances.
		/// </summary>
		public static readonly Action AddUpdate = new Action("add/update");
		public static readonly Action Remove = new Action("remove");
		public static readonly Action Execute = new Action("execute");

		public override string ToString()
		{
			return action;
		}
	}

}
