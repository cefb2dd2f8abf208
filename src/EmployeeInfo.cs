/*
 * Plain holder of a user's ID, password, name and integer group code.
 */
using MjLibWinform;

namespace ValtaVex
{
    class EmployeeInfo
    {
        public EmployeeInfo()
        {
        }
        public string ID { get; set; }
        public string Passwd { get; set; }
        public string Name { get; set; }
        public int GroupCode { get; set; }
    }
}
