/*
 * Runs one export: picks the tag creator for the form named in the first argument and opens the
 * optional document file. It then registers the application, visitor factory and action handler in
 * ObjectRegistry, walks from the application visitor and prints the collected XAML. Each failure
 * writes to standard error and returns 1, leaving standard output empty.
 */
using System;
using Exporter.Core;
using Exporter.Core.Actions;
using Exporter.Core.Visitors;

namespace Exporter
{
    /// <summary>
    /// Exports the active Illustrator document as XAML: Exporter &lt;Drawing|Canvas&gt; [document].
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            TagCreatorType type;
            // Enum.TryParse is case-sensitive here. It also accepts a number such as "7" that
            // names no member, so the null check below is still needed.
            if (args.Length == 0 || !Enum.TryParse(args[0], out type))
            {
                Console.Error.WriteLine("usage: Exporter <Drawing|Canvas> [document]");
                return 1;
            }

            ITagCreator tagCreator = TagCreatorFactory.GetTagCreator(type);
            if (tagCreator == null)
            {
                Console.Error.WriteLine("no tag creator for the type " + args[0]);
                return 1;
            }

            // This must come before the walk: the document start call reaches
            // XamlHelper.Initialize, which reads ObjectRegistry.AiApplication.ActiveDocument.
            ObjectRegistry.AiApplication = new Illustrator.Application();
            if (args.Length > 1)
                ObjectRegistry.AiApplication.Open(args[1]);

            DefaultActionHandler actionHandler = new DefaultActionHandler(tagCreator);
            ObjectRegistry.VisitorFactory = new DefaultVisitorFactory();
            ObjectRegistry.ActionHandler = actionHandler;

            ModelVisitor visitor = ObjectRegistry.VisitorFactory.CreateVisitor(typeof(Illustrator.Application))
                as ModelVisitor;
            visitor.Visit();

            // Without a second argument no document is opened, so the walk ends here with exit
            // code 1.
            if (!visitor.VisitComplete)
            {
                Console.Error.WriteLine("no document is open");
                return 1;
            }

            Console.Write(actionHandler.XamlText);
            return 0;
        }
    }
}
