/*
 * Checks that KineticsEditViewModel validates MethodName as it changes. An empty name, or a name
 * held by another method, makes it invalid with the matching message and disables SaveCommand,
 * while an existing method keeping its own name stays valid.
 */
using System;
using System.Collections.Generic;
using Pegasus.Client.Core.Resources.Localization;
using Pegasus.Client.Modules.Kinetics;
using Prism.Events;
using Prism.Regions;
using Xunit;

namespace Kinetics.Tests
{
    public class KineticsEditViewModelTests
    {
        [Fact]
        public void LiveValidationFollowsTheNameAndItsUniqueness()
        {
            var own = Guid.NewGuid();
            var editor = new KineticsEditViewModel(new RegionManager(), null, null, new EventAggregator(), null, null, null, null, null)
            {
                ExistingMethodDic = new Dictionary<string, string> { { Guid.NewGuid().ToString("D"), "Taken" }, { own.ToString("D"), "Own" } }
            };
            int saveAsRequeries = 0;
            editor.SaveAsCommand.CanExecuteChanged += (_, _) => saveAsRequeries++;

            editor.MethodName = "";
            Assert.False(editor.IsValid);
            Assert.Contains(Strings.MethodNameEmptyWarning, editor.SettingsError);
            Assert.False(editor.SaveCommand.CanExecute());
            Assert.Equal(1, saveAsRequeries);

            editor.MethodName = "Rate A";
            Assert.True(editor.IsValid);
            Assert.Equal("", editor.SettingsError);
            Assert.True(editor.SaveCommand.CanExecute());

            editor.MethodName = "Taken";
            Assert.False(editor.IsValid);
            Assert.Contains(Strings.MethodNameAlreadyExist, editor.SettingsError);
            Assert.False(editor.SaveCommand.CanExecute());

            // Both are set before the name, so the validation run by the name change sees the
            // "Own" entry as this method's own.
            editor.EditingExistingMethod = true;
            editor.MethodGroupDataId = own;
            editor.MethodName = "Own";
            Assert.True(editor.IsValid);
            Assert.True(editor.SaveCommand.CanExecute());
        }
    }
}
