/*
 * Holds one update action read from text, matching the names AddUpdate, Remove and Execute without
 * regard to case.
 */
using RSRGenerator.Model.xmlParser.xmlFrame.item;

namespace RSF.core.updater.model.xmlParser.fileInfo.fileInfoItem
{
    public class XAction : XMLValueParser
    {
        private Action value;

        public XAction(AttributeName attribute)
            : base(attribute)
        {
        }

        /// <summary>
        /// Text matching none of the three names leaves the stored value unchanged.
        /// </summary>
        public override void setValue(string value)
        {
            if (value.ToLower().Equals(Action.AddUpdate.ToString().ToLower()))
            {
                this.value = Action.AddUpdate;
                return;
            }
            if (value.ToLower().Equals(Action.Remove.ToString().ToLower()))
            {
                this.value = Action.Remove;
                return;
            }
            if (value.ToLower().Equals(Action.Execute.ToString().ToLower()))
            {
                this.value = Action.Execute;
                return;
            }
        }

        public void setValue(Action value)
        {
            this.value = value;
        }

        /// <summary>
        /// Returns the enum name of the stored action, which the text setter also accepts in any
        /// case.
        /// </summary>
        public override string ToString()
        {
            return (value == null) ? "" : value.ToString();
        }

        public Action ToAction()
        {
            return value;
        }
    }
}
