namespace Exporter.Core.Actions
{
    /// <summary>
    /// Contains methods to get a tag creator based on a certain specific type.
    /// </summary>
    public static class TagCreatorFactory
    {
        /// <summary>
        /// Returns a tag creator based on an input specific type.
        /// </summary>
        /// <param name="type">
        /// The specific type of tag creator to get.
        /// </param>
        /// <returns>
        /// The tag creator.
        /// </returns>
        public static ITagCreator GetTagCreator(TagCreatorType type)
        {
            // An unknown type returns null rather than throwing, so callers must check the result.
            switch (type)
            {
                case TagCreatorType.Drawing :
                    return new DrawingTagCreator();
                case TagCreatorType.Canvas :
                    return new CanvasTagCreator();
                default :
                    return null;
            }    
        }
    }
}
