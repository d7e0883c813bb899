/*
 * Two exception types that wrap another exception, reusing its message and keeping it as the inner
 * exception.
 */
using System;

namespace ScenarioGenerator
{
    public class BuildContentsException : Exception
    {   public string BuildContents_;

        public BuildContentsException(Exception e) : base(e.Message, e)
        {
        }
    }

    public class EditorBuildException : Exception
    {
        public EditorBuildException(Exception e) : base(e.Message, e)
        {
        }
    }
}
