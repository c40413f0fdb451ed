// Stand-in for the external updater RaltalinUppdaterare.exe: no update service is reached, so it reports the
// switch it was started with (/checknow, /checknow -minuseractions or /configure) and that no update is offered.
using System;

namespace RaltalinUppdaterare
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.WriteLine("RaltalinUppdaterare " + string.Join(" ", args) + ": ingen uppdatering finns tillgänglig.");
            return 0;
        }
    }
}
