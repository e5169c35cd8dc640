/*
 * Entry point of the walk. When an application is registered and has an open document, it visits
 * the active document between HandleDocument start and end calls and then sets VisitComplete.
 * ObjectRegistry's ActionHandler and VisitorFactory must be assigned first.
 */
namespace Exporter.Core.Visitors
{
    public class ModelVisitor : IVisitor
    {
        private bool _visitComplete = false;
        public bool VisitComplete
        {
            get { return this._visitComplete; }
        }

        #region IVisitor Members

        public void Visit()
        {
            if (ObjectRegistry.AiApplication == null)
                return;

            // Documents are counted before ActiveDocument is read. With no documents open, nothing
            // is emitted and VisitComplete stays false.
            if (ObjectRegistry.AiApplication.Documents.Count > 0)
            {
                Illustrator.Document document = ObjectRegistry.AiApplication.ActiveDocument;

                ObjectRegistry.ActionHandler.HandleDocument(document, true);

                DocumentVisitor visitor = ObjectRegistry.VisitorFactory.CreateVisitor(typeof(Illustrator.Document))
                    as DocumentVisitor;

                visitor.Document = document;
                visitor.Visit();

                ObjectRegistry.ActionHandler.HandleDocument(document, false);

                // This line is reached only after the end call returns, so an exception anywhere
                // in the walk leaves VisitComplete false.
                this._visitComplete = true;
            }
        }

        #endregion
    }
}
