/*
 * A static service locator. Register<C, I> maps an interface to a concrete type, and
 * Register<I>(instance) stores a ready object. Get<I> returns the stored object, or builds one
 * from the mapping on first request and keeps it, so each interface resolves to one shared
 * instance.
 */
using System;
using System.Collections.Generic;

namespace Valmedex.Core.OS
{
    public class DependencyService
    {
        private static Dictionary<Type, Type> dependencies;
        private static Dictionary<Type, Object> instances;

        static Dictionary<Type, Type> Dependencies => dependencies ?? (dependencies = new Dictionary<Type, Type>());
        static Dictionary<Type, Object> Instances => instances ?? (instances = new Dictionary<Type, Object>());

        public static void Register<C, I>() where C : I, new()
        {
            if (!Dependencies.ContainsKey(typeof(I)))
            {
                Dependencies.Add(typeof(I), typeof(C));
            }

            else
            {
                Dependencies[typeof(I)] = typeof(C);
            }
        }

        public static void Register<I>(I instance)
        {
            if (!Instances.ContainsKey(typeof(I)))
            {
                Instances.Add(typeof(I), instance);
            }

            else
            {
                Instances[typeof(I)] = instance;
            }
        }

        public static I Get<I>()
        {
            if (!Instances.ContainsKey(typeof(I)))
            {
                Instances.Add(typeof(I), Activator.CreateInstance(Dependencies[typeof(I)]));
            }

            return (I)Instances[typeof(I)];
        }
    }
}
