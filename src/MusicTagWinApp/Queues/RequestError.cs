using System;
using MusicTag.Strategies;
using MusicTag.Serialization;
using MusicTagWinApp.Dictionaries;
using System.Runtime.CompilerServices;

namespace MusicTagWinApp.Queues
{
    /// <summary>
    /// Trie node whose values are string arrays. Its scanners are AnnotationMockStrategy, so
    /// callers get per-index access to values.
    /// </summary>
    class RequestError : TokenError<string[]>
    {

        public RequestError()
        {
        }  


        public RequestError(char first, int ord, String[] dir):
            base(first, ord, dir)
        {
           
        }

        //
        // Description: returns null if target character is not found
        // among the children.
        // Otherwise returns the child node for that character.
        // 
        // Parameters:
        // config: target character
        //
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override TokenError<String[]> get(char config)
        {
            // Goes through the virtual getBranch, so further overrides are used.
            return this.getBranch(config);
        }


        //
        // Description: return null if input character could not be found
        // among the children.
        // Else returns the child node for that character.
        //
        // Parameters : 
        // - value: target character.
        // 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override TokenError<String[]> getBranch(char value)
        {
            return base.getBranch(value);
        }
        
        
        //
        //Description: initialize scanner to scan values based on given
        //target string .
        // 
        // Parameters:
        // - text: target string to scan.
        // 
        // Returns:
        // - the scanner, never null.
        //
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override InitializerError<String[]> getWord(String text)
        {
            // A null text throws here.
            return this.getWord(text.ToCharArray());
        }
        //
        //Description: initialize scanner to scan values based on given
        //target charater stream .
        // 
        // Parameters:
        // - info: target characters to scan.
        // 
        // Returns:
        // - the scanner, never null.
        //
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override InitializerError<String[]> getWord(char[] info)
        {
            // The scanner keeps info without copying it and starts at this node, so a non-root
            // node finds only words below it.
            return new MusicTag.Strategies.
                AnnotationMockStrategy(this, info);
        }
        //
        // Description: fetch existing value stored in this node.
        //
        // Parameters :
        // - void
        // Returns:
        // - value stored in this node
        //
        [MethodImpl(MethodImplOptions.NoInlining)]
        public String[] VerifyIssuer()
        {
            // Same as PushIssuer. Inner nodes added by TestIssuer hold null.
            return this.PushIssuer();
        }

    }
}
