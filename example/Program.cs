// A short example of the libraries used as a caller would. The lab-test part needs the SQL Server
// stand-in running first: bash stubs/SqlServer/start.sh
using System;
using Comparer;
using Example.DTOs;
using Example.Objects;
using KellermanSoftware.CompareNetObjects;
using Zalvotor.DataAccess;
using Zalvotor.Laboratory.Classes;
using Zalvotor.Laboratory.Factories;
using Zalvotor.Laboratory.Interfaces;
using Zalvotor.Utilities;

namespace LibrariesExample
{
    class Program
    {
        class PatientDto : DtoPadrao { public string Name { get; set; } }
        class Patient : ObjetoPersistido { public string Name { get; set; } }

        class Sample
        {
            public string Barcode { get; set; }
            public decimal Volume { get; set; }
            [CompareIgnore]
            public DateTime Collected { get; set; }
        }

        static void Main()
        {
            // 001_Zalvotor: a lab test from the factory with two child rows, added, then changed and updated.
            ILabTest test = new LabTestFactory().CreateLabTestInstance();
            test.TestName = "Fasting glucose";
            test.TestDescription = "Glucose in plasma after an overnight fast";
            test.IsActive = true;
            Guid id = Guid.NewGuid();
            ILabTestCode code = new LabTestCode();
            code.LabTestCodeDescriptionTypeId = 1;
            code.LabTestCodeValue = "GLU-F";
            code.LabTestId = id;
            test.LabTestCodeList.Add((LabTestCode)code);
            ILabTestAlias alias = new LabTestAlias();
            alias.LabTestAlias = "FBG";
            alias.LabTestId = id;
            test.LabTestAliasesList.Add((LabTestAlias)alias);
            Console.WriteLine("AddLabTest: " + new Insert().AddLabTest(test));

            ILabTest original = CreateClone.DeepCopy(test);
            test.TestDescription = "Glucose in plasma after an 8-hour fast";
            code.LabTestCodeValue = "GLU-F8";
            Console.WriteLine("UpdateLabTest: " + new Update(original, test).UpdateLabTest(test));
            Console.WriteLine("Differences between the original and the updated test:");
            foreach (Difference difference in ObjectComparer.ObjectDifferences(original, test, "example"))
                Console.WriteLine("  " + difference.PropertyName + ": " + difference.Object1Value + " -> " + difference.Object2Value);

            // 006_Comparer: Collected carries [CompareIgnore], so only the barcode differs.
            Sample first = new Sample { Barcode = "S-1", Volume = 2.5m, Collected = DateTime.Today };
            Sample second = new Sample { Barcode = "S-2", Volume = 2.5m, Collected = DateTime.Now };
            Console.WriteLine("TALVATECComparer: " + new TALVATECComparer().Compare(first, second).DifferencesString);

            // 005_Example: a DTO and its persisted object are the same record when their Ids match.
            PatientDto dto = new PatientDto { Id = 7, Name = "Ana" };
            Patient patient = new Patient { Id = 7, Name = "Ana" };
            Console.WriteLine("DtoPadrao " + dto.Id + " and ObjetoPersistido " + patient.Id + " are the same record: " + (dto.Id == patient.Id));
        }
    }
}
