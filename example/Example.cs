/*
 * Reads a job name and its inputs from the command line, hands them to one AreaService and prints
 * the result.
 */
using System;

namespace MIVITO
{
    // Plays the program's part: the first argument names a job, the rest are its input.
    class Example
    {
        /// <summary>
        /// Takes code, name, spell and wbx from args[1] to args[4]; fewer than five arguments throw
        /// IndexOutOfRangeException.
        /// </summary>
        static Area ReadArea(string[] args)
        {
            return new Area { AreaCode = args[1], AreaName = args[2], Spell = args[3], Wbx = args[4] };
        }

        static void Main(string[] args)
        {
            AreaService service = new AreaService();
            // An unknown job name matches no case and prints nothing.
            switch (args[0])
            {
                case "add": Console.WriteLine(service.AddArea(ReadArea(args))); break;
                case "modify": Console.WriteLine(service.Modify(ReadArea(args))); break;
                case "state": Console.WriteLine(service.ModifyState(args[1], args[2])); break;
                case "delete": Console.WriteLine(service.Delete(args[1])); break;
                case "exists": Console.WriteLine(service.IsExistsAreaCode(args[1])); break;
            }
        }
    }
}
