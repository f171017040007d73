/*
 * Plays the host's part for the example and the tests. HostLog writes each log call to the console
 * as one line starting with its level. HostOperations builds the host terminal and restaurant from
 * the command-line arguments.
 */
using System;
using Resto.Front.Api;
using Resto.Front.Api.Data.Organization;

namespace Example
{
    public class HostLog : ILog
    {
        public void Error(string message)
        {
            Console.WriteLine("ERROR " + message);
        }

        public void Error(string message, Exception exception)
        {
            // The exception's ToString, with its type and message, goes on the line after the
            // message.
            Console.WriteLine("ERROR " + message + Environment.NewLine + exception);
        }

        public void Info(string message)
        {
            Console.WriteLine("INFO " + message);
        }

        public void Warn(string message)
        {
            Console.WriteLine("WARN " + message);
        }
    }

    public class HostOperations : IOperationService
    {
        private readonly string[] _args;

        public HostOperations(string[] args)
        {
            _args = args;
        }

        public ITerminal GetHostTerminal()
        {
            // The terminal needs at least one argument and takes a fresh Guid on each call; with
            // no arguments it is null.
            return _args.Length > 0 ? new Terminal { Id = Guid.NewGuid(), Name = _args[0] } : null;
        }

        public IRestaurant GetHostRestaurant()
        {
            // With { "Front 1", "Cafe", "D-01" } this gives restaurant Cafe with department code
            // D-01; with fewer than three arguments it is null, even when a terminal exists.
            return _args.Length > 2 ? new Restaurant { Name = _args[1], DepartmentCode = _args[2] } : null;
        }
    }

    public class Terminal : ITerminal
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }

    public class Restaurant : IRestaurant
    {
        public string Name { get; set; }

        public string DepartmentCode { get; set; }
    }
}
