#pragma warning disable 0162

using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Numerics;

namespace Ixriren.Framework.Tools.Analysis
{
	[ExcludeFromCodeCoverage]
	[GeneratedCode("CbpXBnfToIronyGenerator", "v10.1.0.3648")]
	public abstract class ArithmeticExpressionInspector<TExpression> : Ixriren.Framework.Tools.Expressions.IArithmeticExpression
		where TExpression:Ixriren.Framework.Tools.Expressions.IArithmeticExpression
	{
		protected TExpression Wrapped
		{
			get;
			private set;
		}
		public Action Before
		{
			get;
			set;
		}

		public Action After
		{
			get;
			set;
		}

		public ArithmeticExpressionInspector(TExpression wrapped)
		{
			this.Wrapped = wrapped;
			this.Before = () => {};
			this.After = () => {};
		}

		public void Accept(Ixriren.Framework.Tools.Expressions.ArithmeticVisitor visitor)
		{
			this.Before();
			this.Wrapped.Accept(visitor);
			this.After();
		}

		public T Accept<T>(Ixriren.Framework.Tools.Expressions.ArithmeticVisitor<T> visitor)
		{
			this.Before();
			var result = this.Wrapped.Accept(visitor);
			this.After();
			return result;
		}
	}


	[ExcludeFromCodeCoverage]
	[GeneratedCode("CbpXBnfToIronyGenerator", "v10.1.0.3648")]
	public class ArithmeticExpressionInspector : ArithmeticExpressionInspector<Ixriren.Framework.Tools.Expressions.IArithmeticExpression>
	{
		public ArithmeticExpressionInspector(Ixriren.Framework.Tools.Expressions.IArithmeticExpression wrapped) : 
				base(wrapped)
		{
		}
	}


	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification="Grammar semantic")]
	[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", Justification="Grammar semantic")]
	[ExcludeFromCodeCoverage]
	[GeneratedCode("CbpXBnfToIronyGenerator", "v10.1.0.3648")]
	public class AdditionExpressionInspector : ArithmeticExpressionInspector<Ixriren.Framework.Tools.Expressions.IAdditionExpression>, Ixriren.Framework.Tools.Expressions.IAdditionExpression
	{
		[SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed", Justification="Design pattern for immutable objects")]
		public AdditionExpressionInspector(Ixriren.Framework.Tools.Expressions.IAdditionExpression wrapped) : 
				base(wrapped)
		{
		}

		public Ixriren.Framework.Tools.Expressions.IArithmeticExpression Left
		{
			get
			{
				return this.Wrapped.Left;
			}
		}

		public Ixriren.Framework.Tools.Expressions.AdditionOperator AdditionOperator
		{
			get
			{
				return this.Wrapped.AdditionOperator;
			}
		}

		public Ixriren.Framework.Tools.Expressions.IArithmeticExpression Right
		{
			get
			{
				return this.Wrapped.Right;
			}
		}
	}


	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification="Grammar semantic")]
	[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", Justification="Grammar semantic")]
	[ExcludeFromCodeCoverage]
	[GeneratedCode("CbpXBnfToIronyGenerator", "v10.1.0.3648")]
	public class ProductExpressionInspector : ArithmeticExpressionInspector<Ixriren.Framework.Tools.Expressions.IProductExpression>, Ixriren.Framework.Tools.Expressions.IProductExpression
	{
		[SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed", Justification="Design pattern for immutable objects")]
		public ProductExpressionInspector(Ixriren.Framework.Tools.Expressions.IProductExpression wrapped) : 
				base(wrapped)
		{
		}

		public Ixriren.Framework.Tools.Expressions.IArithmeticExpression Left
		{
			get
			{
				return this.Wrapped.Left;
			}
		}

		public Ixriren.Framework.Tools.Expressions.ProductOperator ProductOperator
		{
			get
			{
				return this.Wrapped.ProductOperator;
			}
		}

		public Ixriren.Framework.Tools.Expressions.IArithmeticExpression Right
		{
			get
			{
				return this.Wrapped.Right;
			}
		}
	}


	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification="Grammar semantic")]
	[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", Justification="Grammar semantic")]
	[ExcludeFromCodeCoverage]
	[GeneratedCode("CbpXBnfToIronyGenerator", "v10.1.0.3648")]
	public class SignedExpressionInspector : ArithmeticExpressionInspector<Ixriren.Framework.Tools.Expressions.ISignedExpression>, Ixriren.Framework.Tools.Expressions.ISignedExpression
	{
		[SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed", Justification="Design pattern for immutable objects")]
		public SignedExpressionInspector(Ixriren.Framework.Tools.Expressions.ISignedExpression wrapped) : 
				base(wrapped)
		{
		}

		public Ixriren.Framework.Tools.Expressions.Sign Sign
		{
			get
			{
				return this.Wrapped.Sign;
			}
		}

		public Ixriren.Framework.Tools.Expressions.IArithmeticExpression Operand
		{
			get
			{
				return this.Wrapped.Operand;
			}
		}
	}


	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification="Grammar semantic")]
	[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", Justification="Grammar semantic")]
	[ExcludeFromCodeCoverage]
	[GeneratedCode("CbpXBnfToIronyGenerator", "v10.1.0.3648")]
	public class NumericConstantInspector : ArithmeticExpressionInspector<Ixriren.Framework.Tools.Expressions.INumericConstant>, Ixriren.Framework.Tools.Expressions.INumericConstant
	{
		[SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed", Justification="Design pattern for immutable objects")]
		public NumericConstantInspector(Ixriren.Framework.Tools.Expressions.INumericConstant wrapped) : 
				base(wrapped)
		{
		}

		public decimal Value
		{
			get
			{
				return this.Wrapped.Value;
			}
		}
	}


	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification="Grammar semantic")]
	[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", Justification="Grammar semantic")]
	[ExcludeFromCodeCoverage]
	[GeneratedCode("CbpXBnfToIronyGenerator", "v10.1.0.3648")]
	public class SubArithmeticExpressionInspector : ArithmeticExpressionInspector<Ixriren.Framework.Tools.Expressions.ISubArithmeticExpression>, Ixriren.Framework.Tools.Expressions.ISubArithmeticExpression
	{
		[SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed", Justification="Design pattern for immutable objects")]
		public SubArithmeticExpressionInspector(Ixriren.Framework.Tools.Expressions.ISubArithmeticExpression wrapped) : 
				base(wrapped)
		{
		}

		public Ixriren.Framework.Tools.Expressions.IArithmeticExpression ArithmeticExpression
		{
			get
			{
				return this.Wrapped.ArithmeticExpression;
			}
		}
	}


	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification="Grammar semantic")]
	[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", Justification="Grammar semantic")]
	[ExcludeFromCodeCoverage]
	[GeneratedCode("CbpXBnfToIronyGenerator", "v10.1.0.3648")]
	public class ParameterReferenceInspector : ArithmeticExpressionInspector<Ixriren.Framework.Tools.Expressions.IParameterReference>, Ixriren.Framework.Tools.Expressions.IParameterReference
	{
		[SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed", Justification="Design pattern for immutable objects")]
		public ParameterReferenceInspector(Ixriren.Framework.Tools.Expressions.IParameterReference wrapped) : 
				base(wrapped)
		{
		}

		public string ParameterName
		{
			get
			{
				return this.Wrapped.ParameterName;
			}
		}
	}


	[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", Justification="Grammar semantic")]
	[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", Justification="Grammar semantic")]
	[ExcludeFromCodeCoverage]
	[GeneratedCode("CbpXBnfToIronyGenerator", "v10.1.0.3648")]
	public class CustomFunctionCallInspector : ArithmeticExpressionInspector<Ixriren.Framework.Tools.Expressions.ICustomFunctionCall>, Ixriren.Framework.Tools.Expressions.ICustomFunctionCall
	{
		[SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed", Justification="Design pattern for immutable objects")]
		public CustomFunctionCallInspector(Ixriren.Framework.Tools.Expressions.ICustomFunctionCall wrapped) : 
				base(wrapped)
		{
		}

		public System.Collections.Generic.IList<Ixriren.Framework.Tools.Expressions.IArithmeticExpression> Parameters
		{
			get
			{
				return this.Wrapped.Parameters;
			}
		}

		public string FunctionName
		{
			get
			{
				return this.Wrapped.FunctionName;
			}
		}
	}
}

#pragma warning restore 0162
