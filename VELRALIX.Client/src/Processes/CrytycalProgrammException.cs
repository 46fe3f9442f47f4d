/*
 * An exception type that carries an optional message and adds no members of its own.
 */
namespace VELRALIX.Client.Processes
{
    using System;

    class CrytycalProgrammException : Exception
    {
        public CrytycalProgrammException() : base()
        {
        }

        public CrytycalProgrammException(string ex) : base(ex)
        {
        }
    }
}
