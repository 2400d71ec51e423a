/*
 * Declares one way to handle an HTTP request, given a server manager and opaque state, returning a
 * string.
 */
using CylaVan.WebConsole.Processors;
using System.Web;
using BelneLin;

namespace CylaVan.WebConsole.Processors
{
    internal interface IRequestProcessor
    {
        string Process(IndividualServerManager manager, HttpContext context, object state);
    }
}
