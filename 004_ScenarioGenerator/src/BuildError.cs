/*
 * Collects the errors found while building scenario output, each tagged with a category.
 * Generation is allowed only while the list is empty, and contents() turns the list into a report.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ScenarioGenerator
{
    public class BuildError
    {
        public enum Type
        {
            None,
            Unknown,
            Syntax,
            Data,
            NameDuplicated
        }

        /// <summary>
        /// One recorded problem: a category and its message text.
        /// </summary>
        public class Error
        {
            public string Contents_ { get; set; }
            public Type Type_ { get; set; }

            public Error(Type type, string contents)
            {
                Contents_ = contents;
                Type_ = type;
            }

            /// <summary>
            /// Errors created without a category are tagged Unknown.
            /// </summary>
            public Error(string contents)
            {
                Contents_ = contents;
                Type_ = Type.Unknown;
            }
        }
        public BuildError()
        {
            Errs_ = new List<Error>();
        }
        public List<Error> Errs_
        {
            get; set;
        }

        /// <summary>
        /// Any recorded error blocks generation, even one tagged None, because only the count is
        /// checked.
        /// </summary>
        public bool isGeneratable()
        {
            if (Errs_.Count > 0)
                return false;

            return true;
        }

        /// <summary>
        /// Each error becomes one line such as "Syntax : message". An empty list gives an empty
        /// string.
        /// </summary>
        public string contents()
        {
            StringBuilder sb = new StringBuilder();

            foreach(var error in Errs_)
            {
                sb.AppendLine(error.Type_.ToString() + " : " + error.Contents_);
            }

            return sb.ToString();
        }
    }
}
