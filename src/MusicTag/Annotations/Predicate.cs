/*
 * A list-view item that keeps an ArrayList alongside the text and string value it inherits from
 * OrderListListener. The list is stored by reference and returned as it is.
 */
using MusicTag.Listeners;
using System;
using System.Collections;

namespace MusicTag.Annotations
{
    class Predicate : OrderListListener
    {
        private ArrayList _Test;

        public Predicate()
        {

        }

        public Predicate(String config)
        {
            this.Text = config;
        }

        public Predicate(ArrayList v)
        {
            this._Test = v;
        }

        public ArrayList FlushService()
        {
            return this._Test;
        }

        public void ReflectService(ArrayList setup)
        {
            this._Test = setup;
        }
    }
}
