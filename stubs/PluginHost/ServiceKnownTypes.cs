// Stand-in for the product's plugin host process, for running and testing the library here.
// Mono's ServiceHost ignores [ServiceKnownType] on a contract: its message formatter gives a
// synchronous operation's serializers no known types. This behavior hands them over, so a
// List<string> sent as an object parameter (a settings value) can be read.

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Description;

namespace GARTARO.C1.PluginHostStub
{
    public class ServiceKnownTypesBehavior : DataContractSerializerOperationBehavior
    {
        private readonly List<Type> m_knownTypes;

        private ServiceKnownTypesBehavior(OperationDescription argOperation, List<Type> argKnownTypes) : base(argOperation)
        {
            m_knownTypes = argKnownTypes;
        }

        public override XmlObjectSerializer CreateSerializer(Type type, string name, string ns, IList<Type> knownTypes)
        {
            return new DataContractSerializer(type, name, ns, (knownTypes ?? new List<Type>()).Union(m_knownTypes));
        }

        /// <summary>
        /// Gives every operation of the endpoint's contract the types named by [ServiceKnownType]
        /// on the contract or on the operation's method.
        /// </summary>
        public static void Apply(ServiceEndpoint argEndpoint)
        {
            Type contract = argEndpoint.Contract.ContractType;
            foreach (OperationDescription operation in argEndpoint.Contract.Operations)
            {
                var knownTypes = contract.GetCustomAttributes<ServiceKnownTypeAttribute>()
                    .Concat(operation.SyncMethod?.GetCustomAttributes<ServiceKnownTypeAttribute>() ?? Enumerable.Empty<ServiceKnownTypeAttribute>())
                    .Select(a => a.Type)
                    .Where(t => t != null)
                    .ToList();
                if (knownTypes.Count == 0)
                {
                    continue;
                }
                operation.Behaviors.Remove<DataContractSerializerOperationBehavior>();
                operation.Behaviors.Add(new ServiceKnownTypesBehavior(operation, knownTypes));
            }
        }
    }
}
