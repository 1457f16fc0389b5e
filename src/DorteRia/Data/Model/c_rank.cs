/*
 * Holds no fields; only a parameterless constructor that does nothing.
 */
using DorteRia.Global;

namespace DorteRia.Data.Model
{
    public class c_rank
    {
        public c_rank() { }
    }
}
