using System;
using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;

namespace Ixriren.Framework.Deployment {
    // We suppress the code coverage on the constructor because there is no point in executing it
    [Serializable]
    [GeneratedCode("CbpExceptionConstantsGenerator", "10.6.1.843")]
    public class DeploymentException : BusinessException {
        [ExcludeFromCodeCoverage]
        protected DeploymentException(String id, String cause, String toDo)
            : this(id, cause, toDo, null) {
        }

        protected DeploymentException(String id, String cause, String toDo, Exception inner)
            : base(id, cause, toDo, inner) {
        }

        [ExcludeFromCodeCoverage]
        protected DeploymentException(SerializationInfo info, StreamingContext context)
            : base(info, context) {
        }

        [ExcludeFromCodeCoverage]
        public static DeploymentException Create_UnknownProductId(object arg0)
            => Create_UnknownProductId(arg0, null);

        public static DeploymentException Create_UnknownProductId(object arg0, Exception inner) {
            string id = DeploymentExceptionConstants.UnknownProductId_Id;
            string cause = DeploymentExceptionConstants.GetUnknownProductId_Cause(arg0);
            string toDo = DeploymentExceptionConstants.UnknownProductId_ToDo;
            return new DeploymentException(id, cause, toDo, inner);
        }

        [ExcludeFromCodeCoverage]
        public static DeploymentException Create_InvalidXmlProductDefinition(object arg0, object arg1)
            => Create_InvalidXmlProductDefinition(arg0, arg1, null);

        public static DeploymentException Create_InvalidXmlProductDefinition(object arg0, object arg1,
            Exception inner) {
            string id = DeploymentExceptionConstants.InvalidXmlProductDefinition_Id;
            string cause = DeploymentExceptionConstants.GetInvalidXmlProductDefinition_Cause(arg0, arg1);
            string toDo = DeploymentExceptionConstants.InvalidXmlProductDefinition_ToDo;
            return new DeploymentException(id, cause, toDo, inner);
        }

        [ExcludeFromCodeCoverage]
        public static DeploymentException Create_InvalidGuidInXml(object arg0) => Create_InvalidGuidInXml(arg0, null);

        public static DeploymentException Create_InvalidGuidInXml(object arg0, Exception inner) {
            string id = DeploymentExceptionConstants.InvalidGuidInXml_Id;
            string cause = DeploymentExceptionConstants.GetInvalidGuidInXml_Cause(arg0);
            string toDo = DeploymentExceptionConstants.InvalidGuidInXml_ToDo;
            return new DeploymentException(id, cause, toDo, inner);
        }

        [ExcludeFromCodeCoverage]
        public static DeploymentException Create_InvalidVersionInXml(object arg0)
            => Create_InvalidVersionInXml(arg0, null);

        public static DeploymentException Create_InvalidVersionInXml(object arg0, Exception inner) {
            string id = DeploymentExceptionConstants.InvalidVersionInXml_Id;
            string cause = DeploymentExceptionConstants.GetInvalidVersionInXml_Cause(arg0);
            string toDo = DeploymentExceptionConstants.InvalidVersionInXml_ToDo;
            return new DeploymentException(id, cause, toDo, inner);
        }

        [ExcludeFromCodeCoverage]
        public static DeploymentException Create_InvalidProductDefinition() => Create_InvalidProductDefinition(null);

        public static DeploymentException Create_InvalidProductDefinition(Exception inner) {
            string id = DeploymentExceptionConstants.InvalidProductDefinition_Id;
            string cause = DeploymentExceptionConstants.InvalidProductDefinition_Cause;
            string toDo = DeploymentExceptionConstants.InvalidProductDefinition_ToDo;
            return new DeploymentException(id, cause, toDo, inner);
        }

        [ExcludeFromCodeCoverage]
        public static DeploymentException Create_InvalidInstallerDefinition() => Create_InvalidInstallerDefinition(null);

        public static DeploymentException Create_InvalidInstallerDefinition(Exception inner) {
            string id = DeploymentExceptionConstants.InvalidInstallerDefinition_Id;
            string cause = DeploymentExceptionConstants.InvalidInstallerDefinition_Cause;
            string toDo = DeploymentExceptionConstants.InvalidInstallerDefinition_ToDo;
            return new DeploymentException(id, cause, toDo, inner);
        }

        [ExcludeFromCodeCoverage]
        public static DeploymentException Create_InvalidInstallerReference(object arg0)
            => Create_InvalidInstallerReference(arg0, null);

        public static DeploymentException Create_InvalidInstallerReference(object arg0, Exception inner) {
            string id = DeploymentExceptionConstants.InvalidInstallerReference_Id;
            string cause = DeploymentExceptionConstants.GetInvalidInstallerReference_Cause(arg0);
            string toDo = DeploymentExceptionConstants.InvalidInstallerReference_ToDo;
            return new DeploymentException(id, cause, toDo, inner);
        }
    }
}
