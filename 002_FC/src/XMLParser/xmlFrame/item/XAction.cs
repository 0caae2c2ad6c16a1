/*
 * Parses an action attribute into the Action enum by matching its text to the enum names, ignoring
 * case, or takes an Action directly; ToString gives the enum name back, or "" when none is set.
 */
using System;

namespace XMLParser.xmlFrame.item
{
    /// <summary>
    /// This class represent the action tag. It will set the value according to the setValue Action.
    /// </summary>
    public class XAction : XMLValueParser
    {
        private Action value;

        public XAction(AttributeName attribute)
            : base(attribute)
        {
        }

        public override void setValue(string value)
        {
            // Text that matches none of AddUpdate, Remove or Execute leaves the earlier value
            // untouched, and a null string throws from ToLower.
            if (value.ToLower().Equals(Action.AddUpdate.ToString().ToLower()))
            {
                this.value = Action.AddUpdate;
            }
            else if (value.ToLower().Equals(Action.Remove.ToString().ToLower()))
            {
                this.value = Action.Remove;
            }
            else if (value.ToLower().Equals(Action.Execute.ToString().ToLower()))
            {
                this.value = Action.Execute;
            }
        }

        public void setValue(Action value)
        {
            this.value = value;
        }

        public override String ToString()
        {
            return (value == null) ? "" : value.ToString();
        }

        public Action ToAction()
        {
            return value;
        }
    }
}
