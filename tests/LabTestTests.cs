/*
 * Builds sample lab tests and checks the factory and the two CreateClone copy methods.
 * NewLabTestWithCode is also used by the data-access tests as the root of their object tree. Node
 * and Panel give DeepCopy a private field, an inherited field and a back reference.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Zalvotor.Laboratory.Classes;
using Zalvotor.Laboratory.DTO;
using Zalvotor.Laboratory.Factories;
using Zalvotor.Laboratory.Interfaces;
using Zalvotor.Utilities;

namespace Tests
{
    [TestClass]
    public class LabTestTests
    {
        /// <summary>
        /// The single code gets a new Guid as its LabTestId, which callers reuse as the id of the
        /// whole test.
        /// </summary>
        internal static ILabTest NewLabTestWithCode(string name)
        {
            ILabTestCode code = new LabTestCode();
            code.LabTestCodeValue = "CODE-" + name;
            code.LabTestId = Guid.NewGuid();
            ILabTest test = new LabTestFactory().CreateLabTestInstance();
            test.TestName = name;
            test.TestDescription = "Description of " + name;
            test.LabTestCodeList = new List<LabTestCode> { (LabTestCode)code };
            return test;
        }

        [TestMethod]
        public void FactoryCreatesNewInstancesOfTheRegisteredTypes()
        {
            LabTestFactory factory = new LabTestFactory();

            Assert.IsInstanceOfType(factory.CreateLabTestInstance(), typeof(LabTest));
            // Two calls must give two distinct objects, not one shared instance.
            Assert.AreNotSame(factory.CreateLabTestInstance(), factory.CreateLabTestInstance());
            Assert.IsInstanceOfType(factory.CreateNewLabTestInstance(), typeof(LabTestNewTest));
            Assert.IsInstanceOfType(factory.Create<LabTestAlias>(), typeof(LabTestAlias));
        }

        [TestMethod]
        public void DeepCloneAndDeepCopyGiveSeparateEqualLabTests()
        {
            ILabTest original = NewLabTestWithCode("Glucose");
#pragma warning disable CS0612
            foreach (ILabTest copy in new[] { CreateClone.DeepClone(original), CreateClone.DeepCopy(original) })
#pragma warning restore CS0612
            {
                Assert.AreNotSame(original, copy);
                Assert.AreNotSame(original.LabTestCodeList[0], copy.LabTestCodeList[0]);
                // No reported differences means the copy is equal field by field, although the
                // objects are distinct.
                Assert.AreEqual(0, ObjectComparer.ObjectDifferences(original, copy, "tester").Count);
                Assert.AreEqual("CODE-Glucose", ((ILabTestCode)copy.LabTestCodeList[0]).LabTestCodeValue);
            }
        }

        public class Node
        {
            /// <summary>
            /// Private with a getter only, so a copy keeps the original Id only if private fields
            /// are copied.
            /// </summary>
            private Guid id = Guid.NewGuid();
            public Guid Id => id;
            public Node Parent;
            public List<Node> Children = new List<Node>();
        }

        /// <summary>
        /// Declares nothing itself, so every field it has comes from Node.
        /// </summary>
        public class Panel : Node { }

        [TestMethod]
        public void DeepCopyKeepsBaseClassFieldsAndEndsAtBackReferences()
        {
            Panel parent = new Panel();
            parent.Children.Add(new Panel { Parent = parent });

            Panel copy = CreateClone.DeepCopy(parent);

            Assert.AreEqual(parent.Id, copy.Id);
            Assert.AreNotSame(parent.Children[0], copy.Children[0]);
            // The child's Parent points at the copy, not the original: a reference back to an
            // object already being copied is mapped to its copy instead of being copied again.
            Assert.AreSame(copy, copy.Children[0].Parent);
        }
    }
}
