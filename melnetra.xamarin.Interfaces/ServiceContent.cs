/*
 * Holds an optional error callback; ServiceBase.OnError forwards exceptions to it whenever it is
 * set.
 */
using System;

namespace melnetra.xamarin.Interfaces
{
    public class ServiceContent
    {
        public Action<Exception> ErrorAction
        {
            get;
            set;
        }

        public ServiceContent()
        { }
    };
}
