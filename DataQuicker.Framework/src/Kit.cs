#region Using
using System;

#endregion

namespace DataQuicker.Framework
{
    /// <summary>
    /// Common helpers.
    /// </summary>
    public sealed class Kit
    {
        // Prohibited to create instance.
        private Kit(){}

        /// <summary>
        /// Evaluates if a string is null, empty or white space only.
        /// </summary>
        /// <param name="text">The string to evaluate.</param>
        /// <returns>True for empty. Otherwise, false.</returns>
        public static bool IsEmpty(string text)
        {
            return text == null || text.Trim().Length == 0;
        }

        /// <summary>
        /// Retrieves the C# type of the value that a field holds.
        /// </summary>
        /// <param name="field">The field.</param>
        /// <returns>typeof(int) for <see cref="FInt"/>, typeof(string) for <see cref="FString"/>, ...</returns>
        public static Type ToCSharpType(FieldMapping field)
        {
            Check.VerifyNotNull(field);
            if(field is FInt) return typeof(int);
            if(field is FString) return typeof(string);
            if(field is FDateTime) return typeof(DateTime);
            if(field is FDecimal) return typeof(decimal);
            return typeof(object);
        }
    }

    /// <summary>
    /// Argument checks.
    /// </summary>
    public sealed class Check
    {
        // Prohibited to create instance.
        private Check(){}

        /// <summary>
        /// Throws <see cref="ArgumentNullException"/> when the argument is null.
        /// </summary>
        /// <param name="arg">The argument to check.</param>
        public static void VerifyNotNull(object arg)
        {
            if(arg == null)
            {
                throw new ArgumentNullException("arg");
            }
        }
    }
}
