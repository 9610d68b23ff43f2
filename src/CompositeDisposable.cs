using System;
using System.Diagnostics.CodeAnalysis;
using Ixriren.Framework.Collections.Generic;

namespace Ixriren.Framework
{
   /// <summary>
   /// Provides a composition of disposable instances that allows for modification upon disposal.
   /// </summary>
   [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix",
       Justification = "L'aspect 'Collection' n'est pas la fonctionnalité première de la classe")]
   public sealed class CompositeDisposable : DisposableCollection<IDisposable>
   {
      /// <summary>
      /// The given instances are passed to the base collection, which handles their disposal.
      /// </summary>
      public CompositeDisposable(params IDisposable[] disposables)
          : base(disposables)
      {
      }
   }
}
