/*
 * Holds one area's four text fields, passed whole to AreaService's add and modify.
 */
namespace MIVITO
{
    public class Area
    {
        public string AreaCode { get; set; }
        public string AreaName { get; set; }
        public string Spell { get; set; }
        public string Wbx { get; set; }
    }
}
