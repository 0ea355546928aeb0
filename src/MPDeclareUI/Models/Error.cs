using System;

namespace MPDeclareUI.Models
{
    /// <summary>
    /// Provides a basic implementation of the "Either" monad with support for error messages in the
    /// error/failure path and support for .NET Actions. It is composable,
    /// meaning that you can chain calls to onSuccess and onError indefinitely.
    /// 
    /// There are two ways to create an Error instance: The start of the monad is built either in a
    /// failure context using the static method Error.Fail(message) or in a success context using the
    /// singleton instance Error.Success.
    /// </summary>
    public class Error
    {
        /// <summary>
        /// One shared instance backs every success. IsError has a private setter, so it cannot be
        /// turned into a failure.
        /// </summary>
        private static Error success = new Error();

        /// <summary>
        /// Returns a singleton instance of a success context
        /// </summary>
        public static Error Success
        {
            get => success;
        }

        /// <summary>
        /// Creates a new instance of an error context with the given message.
        /// </summary>
        /// <param name="message">The error message to persist in the monad</param>
        /// <returns>A new Error instance for a failed operation</returns>
        public static Error Fail(String message)
        {
            // Each failure is a new instance, so messages are never shared between calls.
            var fail = new Error();
            fail.IsError = true;
            fail.Message = message;
            return fail;
        }

        /// <summary>
        /// Hide the default constructor to require either Error.Success or Error.Fail() in the user's code
        /// </summary>
        private Error() { }

        /// <summary>
        /// Checks whether or not this Error instance is in the success context of the monad.
        /// </summary>
        public Boolean IsSuccess
        {
            get => !IsError;
        }

        /// <summary>
        /// Checks whether or not this Error instance is in the failure context of the monad.
        /// </summary>
        public Boolean IsError { get; private set; }

        /// <summary>
        /// <para>
        /// Carries a failure message in the failure context of the monad (aka when IsError = true).
        /// Accessing this property in a success context will result in a null value.
        /// </para>
        /// </summary>
        public String Message { get; private set; }
        

        /// <summary>
        /// If this Error instance is in a success context, the provided action will be evaluated; otherwise,
        /// this method has no effect. Regardless of the context, the resulting Error instance is returned for
        /// convenience of composing monadic operations.
        /// </summary>
        /// <param name="action">A .NET Action to invoke</param>
        /// <returns>This instance of an Error monad</returns>
        public Error OnSuccess(Action action)
        {
            // An exception from the action propagates, and the instance is not returned.
            if(!IsError)
                action();

            // The same instance is returned, so in a chain only one of OnSuccess or OnError runs.
            return this;
        }

        /// <summary>
        /// If this Error instance is in an error context, the provided action will be evaluated; otherwise,
        /// this method has no effect. Regardless of the context, the resulting Error instance is returned for
        /// convenience of composing monadic operations. The error message will be passed as an argument to the
        /// action.
        /// </summary>
        /// <param name="action">A .NET Action&lt;String&gt; to invoke with any error message created by this monad instance</param>
        /// <returns>This instance of an Error monad</returns>
        public Error OnError(Action<String> action)
        {
            // A null message from Fail(null) is passed through as null.
            if (IsError)
                action(Message);

            return this;
        }
    }
}
