namespace GARTARO.C1.Framework
{
    /// <summary>
    /// Outcome of an operation that reports its failure as text instead of throwing.
    /// </summary>
    public class Result
    {
        public bool Success { get; }

        public string Error { get; }

        private Result(bool argSuccess, string argError)
        {
            Success = argSuccess;
            Error = argError;
        }

        public static Result Ok() => new Result(true, "");

        public static Result Failed(string argError) => new Result(false, argError);
    }
}
