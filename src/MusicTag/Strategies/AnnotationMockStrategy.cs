/*
 * Scanner over a trie whose values are string arrays. It returns the values attached to the last
 * match, either whole or by index, and ForgotIssuer gives null when none exist or the index is
 * past the end.
 */
using System;
using MusicTagWinApp;
using MusicTagWinApp.Dictionaries;
using MusicTagWinApp.Queues;
using MusicTag.Serialization;

namespace MusicTag.Strategies
{
    class AnnotationMockStrategy : InitializerError<String[]>
    {
        public AnnotationMockStrategy(RequestError root, char[] pred)
            : base(root, pred)
        {

        }

        public string ForgotIssuer(int length_i){
            String[] dic = this.DeleteIssuer();
            if (dic == null || length_i >= dic.Length)
            {
                return null;
            }
            return dic[length_i];
        }

        public String[] PostIssuer()
        {
            return this.DeleteIssuer();
        }

    }
}
