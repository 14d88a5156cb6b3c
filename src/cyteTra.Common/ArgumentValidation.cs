/*
 * Guard helpers that throw ArgumentNullException for null and ArgumentException for an instance of
 * the wrong type.
 */
namespace cyteTra.Common
{
    using System;

    public static class ArgumentValidation
    {
        public static void CheckForNullReference(object variable, string variableName)
        {
            if (variable == null)
            {
                throw new ArgumentNullException(variableName);
            }
        }

        public static void CheckExpectedType(object variable, Type type)
        {
            // IsInstanceOfType is false for null, so callers that want ArgumentNullException must
            // check for null first.
            if (!type.IsInstanceOfType(variable))
            {
                throw new ArgumentException("Expected an instance of " + type.FullName + ".", "variable");
            }
        }
    }
}
