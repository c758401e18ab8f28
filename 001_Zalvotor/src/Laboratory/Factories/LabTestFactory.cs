/*
 * Builds lab test objects through Unity: each method creates its own container, registers one
 * mapping, resolves one instance and drops the container, so no state is shared and every call
 * returns a new object.
 */
using Unity;

namespace Zalvotor.Laboratory.Factories
{
    public class LabTestFactory
    {
        public Zalvotor.Laboratory.Interfaces.ILabTest CreateLabTestInstance()
        {
            IUnityContainer container = new UnityContainer();
            
            container.RegisterType(typeof(Interfaces.ILabTest), typeof(DTO.LabTest));
            Zalvotor.Laboratory.Interfaces.ILabTest returnValue = container.Resolve<Zalvotor.Laboratory.Interfaces.ILabTest>();
            return returnValue;
        }

        public Zalvotor.Laboratory.Interfaces.ILabTestNewTest CreateNewLabTestInstance()
        {
            IUnityContainer container = new UnityContainer();

            container.RegisterType(typeof(Interfaces.ILabTestNewTest), typeof(Classes.LabTestNewTest));
            Zalvotor.Laboratory.Interfaces.ILabTestNewTest returnValue = container.Resolve<Zalvotor.Laboratory.Interfaces.ILabTestNewTest>();
            return returnValue;
        }

        /// <summary>
        /// T is mapped to itself, so it must be a concrete type Unity can construct; an interface
        /// or abstract T makes Resolve throw.
        /// </summary>
        public T Create<T>()
        {
            IUnityContainer container = new UnityContainer();
            
            container.RegisterType(typeof(T), typeof(T));
            T returnValue = container.Resolve<T>();
            return returnValue;
        }
        
    }
}
