/*
 * Integer view of an attribute value handled by XMLValueParser.
 */
namespace RSF.core.updater.model.xmlParser.fileInfo.fileInfoItem
{
    using RSRGenerator.Model.xmlParser.xmlFrame.item;

    internal class XInt : XMLValueParser
    {
        public XInt(RSRGenerator.Model.xmlParser.xmlFrame.item.AttributeName attribute)
            : base(attribute) 
        { }

        /// <summary>
        /// Gives 0 when f is not a valid integer, because TryParse's result is ignored.
        /// </summary>
        public int ToInt()
        {
            int returnValue;
            int.TryParse(f, out returnValue);
            return returnValue;
        }

    }
}
