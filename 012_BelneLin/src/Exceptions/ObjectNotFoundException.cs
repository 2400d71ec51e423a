/*
 * Exception whose message always comes from the Resources.Exception_ObjectNotFound string
 * resource.
 */
using System;
using BelneLin.Properties;

namespace BelneLin.Exceptions
{
    public class ObjectNotFoundException : Exception
    {
        public ObjectNotFoundException() 
            : base(Resources.Exception_ObjectNotFound) {}
    }
}
