namespace PELRITRO.CtlEngine {
    using System.IO;
    using antlr;
    /// <summary>
    /// Summary description for CtlScript.
    /// </summary>
    public class CtlScript {
        private string scriptFilename;
        private CtlTreeWalker walker;
        private antlr.CommonAST tree;

        public CtlScript () {
            walker = new CtlTreeWalker();
        }

        public CtlScript(string scriptFilename) : this() {
            this.scriptFilename = scriptFilename;
        }

        /// <summary>
        /// Parses the file on first use only; the tree is then reused, so later edits to the script
        /// file are not seen until Close clears it.
        /// </summary>
        public void Execute(Context context, TextWriter writer) {
            if (tree == null) {
                Parse();
            }
            // The walker writes assignments straight into the context's reference table, so values
            // set by the script stay in that table after this call.
            walker.references = context.References;
            walker.output = writer;
            walker.template(tree);
        }

        public static CtlScript CreateCtlScriptInstance(string scriptFilename) {
            return new CtlScript(scriptFilename);
        }
        
        public void Close() {
            // Dropping the tree makes the next Execute read and parse the file again.
            tree = null;
        }
    
        
        private void Parse() {
            StreamReader f = null;
            StringReader stringReader = null;
            try {
                f = new StreamReader(scriptFilename);
                // The whole file is read into memory so the stream can be closed before lexing
                // starts.
                stringReader = new StringReader(f.ReadToEnd());            
            }
            // No catch: the file's own error reaches the caller, and the lexer never gets a null
            // reader.
            finally {
                if (f != null)  f.Close();
                
            }
            
        // Create a scanner that reads from the input stream passed to us
        CtlLexer lexer = new CtlLexer(stringReader);
                    
        // Create a parser that reads from the scanner
        CtlParser parser = new CtlParser(lexer);                                
        // Builds the tree through the parser's own AST construction; parse errors are raised here,
        // on the first Execute.
        parser.template();
        tree = (CommonAST) parser.getAST();
        }
    }
}
