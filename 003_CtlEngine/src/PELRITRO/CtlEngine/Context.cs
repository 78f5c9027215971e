using System.Collections;

namespace PELRITRO.CtlEngine
{
    public class Context
    {
        private IDictionary references;

        // Default constructor for Context
        public Context()
        {
            this.references = null;
        }

        // Constructor for Context that accepts IDictionary
        public Context( IDictionary references)
        {
            this.references = references;
        }

        /// <summary>
        /// Exposes the same instance the indexer writes to; may be null.
        /// </summary>
        public IDictionary References
        {
            get { return this.references; }
        }

        /// <summary>
        /// Both accessors dereference the table directly, so with the parameterless constructor
        /// (null table) any read or write fails until a table is supplied.
        /// </summary>
        public object this[ object key]
        {
            get { return this.references[key]; }
            set
            {
                this.references[key] = value;
            }
        }
    } // Context
}
