using System.Collections;

namespace PELRITRO.CtlEngine
{
    public class Context
    {
        private IDictionary references;

        // Default constructor for Context: starts with an empty table
        public Context()
        {
            this.references = new Hashtable();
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
        /// Both accessors read and write the table directly.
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
