/*
 * No fields or logic; the parameterless constructor leaves it empty.
 */
using DorteRia.Global;

namespace DorteRia.Data.Model
{
    public class c_tbox
    {
        public c_tbox() { }
    }
}
