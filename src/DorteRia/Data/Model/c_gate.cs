/*
 * Empty model with only a parameterless constructor; it carries no data.
 */
using DorteRia.Global;

namespace DorteRia.Data.Model
{
    public class c_gate
    {
        public c_gate() { }
    }
}
