/*
 * Declares one method that maps a service provider to an object result.
 */
using System;

namespace RaltaRen
{
    public interface ICuiProertyEditor
    {
        object getImageName(IServiceProvider provider);
    }
}
