using Exporter.Core.Visitors;
using Exporter.Core.Actions;

namespace Exporter.Core
{
    /// <summary>
    /// Contains static objects used all over the applications.
    /// </summary>
    public static class ObjectRegistry
    {
        // visitor factory
        private static IVisitorFactory _visitorFactory;

        // definition of ActionHandler
        private static IActionHandler _actionHandler;

        // an instance of the Illustrator.Application
        private static Illustrator.Application _aiApplication;

        /// <summary>
        /// Must be set before ModelVisitor.Visit. If it is null, the export silently does nothing.
        /// </summary>
        public static Illustrator.Application AiApplication
        {
            get { return _aiApplication; }
            set { _aiApplication = value; }
        }

        /// <summary>
        /// Used by every visitor with no null check, so it must be set before any Visit call.
        /// </summary>
        public static IActionHandler ActionHandler
        {
            get { return _actionHandler; }
            set { _actionHandler = value; }
        }

        public static IVisitorFactory VisitorFactory
        {
            get { return _visitorFactory; }
            set { _visitorFactory = value; }
        }
    }
}
