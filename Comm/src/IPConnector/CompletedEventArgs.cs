using System;

namespace Comm.IPConnector
{
    /// <summary>
    /// Outcome notification of a gateway reply: the outcome word ("success", "error", ...), its
    /// details, the operation report and, when the gateway adds one, a completed result such as
    /// IPConnectorProtocol.IPConnectorConstants.Verbose.
    /// </summary>
    public class CompletedEventArgs : EventArgs
    {
        public string Outcome { get; set; }
        public OutcomeArgs OutcomeArgs { get; set; } = new OutcomeArgs();
        public OperationReport OperationReport { get; set; } = new OperationReport();
        public object OutcomeCompletedResult { get; set; }

        /// <summary>The outcome a reply carries by its error code.</summary>
        public static CompletedEventArgs From(IPConnectorResponse response)
        {
            var outcome = response.IsError() ? "error" : "success";
            return new CompletedEventArgs
            {
                Outcome = outcome,
                OutcomeArgs = new OutcomeArgs
                {
                    Outcome = outcome,
                    OutcomeValue = response.Error.ToString(),
                    Message = response.Function,
                    Error = response.IsError() ? new OutcomeError { ErrorType = response.Error.ToString() } : null
                },
                OperationReport = new OperationReport { Message = response.IsError() ? $"error {response.Error}" : outcome }
            };
        }
    }

    public class OutcomeArgs
    {
        public string Outcome { get; set; }
        public string OutcomeValue { get; set; }
        public string Message { get; set; }
        public OutcomeError Error { get; set; }
    }

    public class OutcomeError
    {
        public string ErrorType { get; set; }
    }

    public class OperationReport
    {
        public string Message { get; set; }
    }
}
