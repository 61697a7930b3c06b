/*
 * Document that also records a RuleCompileStatus.
 */
using Dallanix.Data.Handlers.Documents;

namespace Dallanix.Data.Interfaces.Document
{
    public interface IGLDocument : IDocument
    {
        RuleCompileStatus RuleCompileStatus { get; set; }
    }
}
