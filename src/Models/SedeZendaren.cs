/*
 * Describes one selectable location with an id, a name and a menu file.
 */
using System;

namespace TalleRex.Models
{
    public class SedeZendaren
    {
        public int id { get; set; }
        public String sede { get; set; } = "Sede Demo";

        public String menuFile { get; set; } = "";

    }
}
