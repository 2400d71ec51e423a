/*
 * Two plain exceptions for parameter problems. The first names the required columns missing from a
 * file, aggregated with a ',' separator. The second builds "name is not type" from its two
 * arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using BelneLin.Helpers;

namespace CylaVan.Objects.Exceptions {
    public class RequiredColumnsNotSetException : Exception
    {
        public RequiredColumnsNotSetException(IEnumerable<string> columns) : base("Required columns not set in file: " + columns.AggregateToString(','))
        {
        }
    }
    public class WrongParameterTypeException : Exception
    {
        public WrongParameterTypeException(string paramName, string rightParamType) :base(paramName + " is not " + rightParamType)
        {

        }

    }

}
