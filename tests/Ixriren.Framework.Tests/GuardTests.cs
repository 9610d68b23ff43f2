/*
 * Checks the argument guards, the exception helpers and the framework exceptions. The guards must
 * throw standard exceptions that carry the given parameter name or message. The helpers must catch
 * the listed exception types and their subtypes, but must let OutOfMemoryException through. The
 * exceptions must carry their id, texts and extra members, including after a binary serialization
 * round trip. RethrowingHandler adapts TryHandle to IExceptionHandler so the extension methods on
 * that interface can be exercised.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

namespace Ixriren.Framework.Tests
{
    public class GuardTests
    {
        [Fact]
        public void ChecksThrowTheDocumentedExceptions()
        {
            Assert.Equal("arg", Assert.Throws<ArgumentNullException>(() => Check.ArgumentNotNull(null, "arg")).ParamName);
            // An empty string fails the same way as null, with ArgumentNullException.
            Assert.Equal("text", Assert.Throws<ArgumentNullException>(() => Check.ArgumentNotNullOrEmpty("", "text")).ParamName);
            Assert.Equal("state", Assert.Throws<InvalidOperationException>(() => Check.IsTrue(false, "state")).Message);
            Assert.Equal("value", Assert.Throws<ArgumentNullException>(() => Check.Argument.IsNotNull(null, "value")).ParamName);
            // A value that passes the check is returned unchanged.
            Assert.Equal(3, Check.ArgumentNotNullAndReturn(3, "n"));
            Check.ArgumentNotNull(new object(), "arg");
            // The callbacks of these extension checks run only when the check fails: not for x,
            // but for the null string.
            var called = false;
            "x".CheckIsNotNullOrEmpty(() => called = true);
            Assert.False(called);
            ((string)null).CheckIsNotNull(() => called = true);
            Assert.True(called);
        }

        [Fact]
        public void ExceptionHelperCatchesOnlyWhatItShould()
        {
            Exception caught = null;
            ExceptionHelper.TryCatch(() => { throw new InvalidOperationException(); }, e => caught = e);
            Assert.IsType<InvalidOperationException>(caught);
            // The generic form returns the handler's value in place of the failed result.
            Assert.Equal(5, ExceptionHelper.TryCatch<int>(() => { throw new Exception(); }, e => 5));

            // TryHandle swallows the exception only when the predicate returns true; otherwise it
            // rethrows, as with the FormatException.
            ExceptionHelper.TryHandle(() => { throw new IOException(); }, e => e is IOException);
            Assert.Throws<FormatException>(() => ExceptionHelper.TryHandle(() => { throw new FormatException(); }, e => e is IOException));

            // Subtypes of the listed types are caught: ArgumentNullException is caught through
            // ArgumentException, while a type outside the list passes through.
            ExceptionHelper.TryCatch<IOException, ArgumentException>(() => { throw new ArgumentNullException(); }, e => caught = e);
            Assert.IsType<ArgumentNullException>(caught);
            Assert.Throws<FormatException>(() => ExceptionHelper.TryCatch<IOException, ArgumentException, InvalidCastException>(() => { throw new FormatException(); }, e => { }));

            // OutOfMemoryException escapes every form, even a predicate that accepts everything
            // and a type list that names Exception itself.
            Assert.Throws<OutOfMemoryException>(() => ExceptionHelper.TryCatch(() => { throw new OutOfMemoryException(); }, e => { }));
            Assert.Throws<OutOfMemoryException>(() => ExceptionHelper.TryHandle(() => { throw new OutOfMemoryException(); }, e => true));
            Assert.Throws<OutOfMemoryException>(() => ExceptionHelper.TryCatch<SystemException, Exception>(() => { throw new OutOfMemoryException(); }, e => { }));
        }

        private class RethrowingHandler : IExceptionHandler
        {
            public void TryCatch(Action action, Func<Exception, bool> handler)
            {
                ExceptionHelper.TryHandle(action, handler);
            }
        }

        [Fact]
        public void ExceptionHandlerExtensionSwallowsOrReplacesResults()
        {
            IExceptionHandler handler = new RethrowingHandler();
            Exception seen = null;
            // This handler returns no bool, so the call goes through an extension overload that
            // catches the exception and reports it.
            handler.TryCatch(() => { throw new InvalidOperationException(); }, e => seen = e);
            Assert.NotNull(seen);
            // A handler that gives a value replaces the result.
            Assert.Equal(7, handler.TryCatch<int>(() => { throw new InvalidOperationException(); }, e => 7));
            // When nothing throws, the action's own result comes back.
            Assert.Equal(2, handler.TryCatch<int>(() => 2, (Exception e) => { }));
            // A handler that gives no value cannot stand in for the result, so the exception
            // propagates.
            Assert.Throws<InvalidOperationException>(() => handler.TryCatch<int>(() => { throw new InvalidOperationException(); }, (Exception e) => { }));
        }

        [Fact]
        public void CommonAndBusinessExceptionsCarryTheirTexts()
        {
            var inner = new IOException();
            // The factory fills in the id, the cause (with the URI inserted) and the to-do text,
            // and keeps the inner exception.
            var error = CommonException.Create_CONFIGURATION_BADURI("x:y", inner);
            Assert.Equal("CBP50051", error.CbpErrorId);
            Assert.Equal("CBP50051", error.Id);
            Assert.Equal("Le chemin de configuration 'x:y' n'est pas une URI valide.", error.Cause);
            Assert.Equal("Vérifiez le chemin d'accès à la configuration.", error.ToDo);
            Assert.Same(inner, error.InnerException);

            // FromRawData builds the exception from stored parts, and its stack trace text is
            // added to StackTrace.
            var business = CbpException.FromRawData<BusinessException>("B1", "cause", "action", "todo", "remote stack", null);
            business.MemberNames = new[] { "Name", "Date" };
            Assert.Contains("remote stack", business.StackTrace);

            var stream = new MemoryStream();
            // After the BinaryFormatter round trip, MemberNames, the id and the to-do text must
            // all be present.
            new BinaryFormatter().Serialize(stream, business);
            stream.Position = 0;
            var read = (BusinessException)new BinaryFormatter().Deserialize(stream);
            Assert.Equal(new[] { "Name", "Date" }, read.MemberNames);
            Assert.Equal("B1", read.CbpErrorId);
            Assert.Equal("todo", read.ToDo);

            // The stream is emptied and reused for the second round trip.
            stream.SetLength(0);
            new BinaryFormatter().Serialize(stream, error);
            stream.Position = 0;
            Assert.Equal(error.ToDo, ((CommonException)new BinaryFormatter().Deserialize(stream)).ToDo);
        }
    }
}
