/*
 * Builds objects by reflection. Register maps a requested type to a concrete type. Creation uses
 * the first constructor and fills each parameter by resolving its type through that map,
 * recursively. Unkeyed resolution builds a new object on every call, while keyed resolution stores
 * the object it builds and returns it for later calls with the same key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MToolKit.MVVM.Framework
{
    public class IOCContainer
    {
        /// <summary>
        /// Maps each requested type to the concrete type built for it; registering the same
        /// requested type twice throws.
        /// </summary>
        private Dictionary<Type, Type> _iocMap = new Dictionary<Type, Type>();
        private Dictionary<string, object> _vmMap = new Dictionary<string, object>();

        public T Resolve<T>(string keyValue)
        {
            Type typeToResolve = typeof(T);
            if (_vmMap.ContainsKey(keyValue) == true)
            {
                return (T)_vmMap[keyValue];
            }

            // T is built directly without a map lookup, so T itself need not be registered, but
            // each of its constructor parameter types must be. If creation throws, nothing is
            // stored under the key.
            object instance = CrateType(typeToResolve);
            _vmMap.Add(keyValue, instance);
            return (T)instance;
        }

        public void Register<TypetoResolve, ResolvedType>()
        {
            if(_iocMap.ContainsKey(typeof(TypetoResolve)) == true)
            {
                throw new Exception(string.Format("Type {0} already registered.", typeof(TypetoResolve).FullName)); 
            }

            _iocMap.Add(typeof(TypetoResolve), typeof(ResolvedType));
        }

        public T Resolve<T>()
        {
            return (T)Resolve(typeof(T));
        }

        private object Resolve(Type typeToResolve)
        {
            if(_iocMap.ContainsKey(typeToResolve) == false)
            {
                throw new Exception(string.Format("Can't resolve type {0}. Type is not registered.", typeToResolve.FullName)); 
            }

            Type resolvedType = _iocMap[typeToResolve];
            return CrateType(resolvedType);
        }

        private object CrateType(Type type)
        {
            // get constructor
            ConstructorInfo constructorInfo = type.GetConstructors().First();
            List<ParameterInfo> parameters = constructorInfo.GetParameters().ToList();

            List<object> constructorParameters = new List<object>();
            foreach (ParameterInfo parameter in parameters)
            {
                Type parameterType = parameter.ParameterType;
                // Goes through the map, so an unregistered parameter type makes the whole creation
                // throw; registered ones are built the same way, depth first.
                object instance = this.Resolve(parameterType);
                constructorParameters.Add(instance);
            }

            object resolvedInstance = constructorInfo.Invoke(constructorParameters.ToArray());
            return resolvedInstance;
        }
    }

    /// <summary>
    /// The one container of the program, reached statically by the view-model locator and filled
    /// by the start-up code.
    /// </summary>
    public static class IocContainer
    {
        private static readonly IOCContainer s_container = new IOCContainer();

        public static T Resolve<T>(string keyValue) => s_container.Resolve<T>(keyValue);

        public static T Resolve<T>() => s_container.Resolve<T>();

        public static void Register<TypetoResolve, ResolvedType>() => s_container.Register<TypetoResolve, ResolvedType>();
    }
}
