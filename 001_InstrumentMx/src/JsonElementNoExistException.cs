/*
 * Signals a JSON key that was not found, naming it in the message.
 */
using System;

namespace InstrumentMx
{
    public class JsonElementNoExistException : Exception
    {
        public JsonElementNoExistException(string name) : base("json element " + name + " does not exist") { }
    }
}
