/*
 * Empty model: a parameterless constructor and no fields or behaviour.
 */
using DorteRia.Global;

namespace DorteRia.Data.Model
{
    public class c_level
    {
        public c_level() { }
    }
}
