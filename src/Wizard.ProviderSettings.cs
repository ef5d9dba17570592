namespace QuadeRio
{
    using System;
    using System.Windows.Forms;

    public partial class Wizard : Form
    {
        private void ApplyProviderSettings(object sender, EventArgs e)
        {
            try
            {
                advancedPanel.Visible = false;
                filterPanel.Visible = false;
                statusLabel.Visible = false;
                statusLabel.Text = StringPool.Table.Get(13356);
                mainTabControl.TabPages.Remove(advancedTabPage);
                mainTabControl.TabPages.Remove(filterTabPage);
                mainTabControl.TabPages.Remove(outputTabPage);
                outputFormatComboBox.SelectedIndex = 0;
                if (isEditionBuild)
                {
                    if (editionName == StringPool.Table.Get(2096))
                        outputFormatComboBox.SelectedIndex = 22;
                }
                if (isEditionBuild)
                    if (editionName == StringPool.Table.Get(2131))
                        outputFormatComboBox.SelectedIndex = 23;
            }
            catch
            {
            }

            optionsLabel.Visible = true;
            if (isEditionBuild)
                if (isFullVersion && editionAllowsOptions)
                {
                    firstOptionCheckBox.Visible = true;
                    firstOptionLabel.Visible = true;
                }
                else
                {
                    firstOptionCheckBox.Visible = false;
                    firstOptionLabel.Visible = false;
                }
            else
                if (isFullVersion)
            {
                firstOptionCheckBox.Visible = true;
                firstOptionLabel.Visible = true;
            }
            else
            {
                firstOptionCheckBox.Visible = false;
                firstOptionLabel.Visible = false;
            }
            secondOptionCheckBox.Visible = true;
            firstOptionCheckBox.Checked = false;
            secondOptionCheckBox.Checked = false;
            appPasswordCheckBox.Visible = false;
            appPasswordCheckBox.Checked = false;
            appPasswordLabel.Visible = false;
            nextButton.Enabled = true;
            extraTextBox.Visible = false;
            extraHintLabel.Visible = false;
            browseButton.Visible = false;
            warningLabel.Visible = false;
            browseButton.Text = StringPool.Table.Get(9604);
            serverTextBox.Text = string.Empty;
            userLabel.Text = StringPool.Table.Get(10690);
            passwordLabel.Text = StringPool.Table.Get(10777);
            appPasswordLink.Visible = false;
            serverAlias = string.Empty;
            infoLabel.Text = StringPool.Table.Get(9917);
            noteLabel.Visible = false;
            bool l = int.TryParse(portTextBox.Text, out port);
            providerIndex = providerComboBox.SelectedIndex;
            if (isEditionBuild)
                if (editionName == StringPool.Table.Get(2011))
                {
                    if (providerIndex == 0)
                    {
                        providerIndex = 76;
                        serverTextBox.Text = "";
                        providerName = StringPool.Table.Get(44732);
                        serverAlias = "";
                        return;
                    }
                    else if (providerIndex == 1)
                    {
                        providerIndex = 79;
                        serverTextBox.Text = "";
                        providerName = StringPool.Table.Get(44751);
                        serverAlias = "";
                        return;
                    }
                    else if (providerIndex == 2)
                    {
                        providerIndex = 77;
                        serverTextBox.Text = "";
                        providerName = StringPool.Table.Get(44762);
                        serverAlias = "";
                        return;
                    }
                    return;
                }
                else
                  if (editionName == StringPool.Table.Get(1900))
                {
                    if (providerIndex == 0)
                    {
                        providerIndex = 7;
                        providerName = StringPool.Table.Get(44787);
                        return;
                    }
                    else if (providerIndex == 1)
                    {
                        providerIndex = 5;
                        firstOptionLabel.Visible = false;
                        optionsLabel.Visible = false;
                        firstOptionCheckBox.Visible = false;
                        secondOptionCheckBox.Visible = false;
                        if (providerIndex == 5)
                        {
                            appPasswordLabel.Text = StringPool.Table.Get(10441);
                            providerName = StringPool.Table.Get(32706);
                            if (isFullVersion)
                            {
                                appPasswordCheckBox.Text = StringPool.Table.Get(10636);
                                appPasswordCheckBox.Visible = true;
                                if (!appPasswordCheckBox.Checked)
                                    return;
                                else
                                {
                                    appPasswordLabel.Visible = true;
                                    appPasswordLink.Visible = true;
                                }
                            }
                            else
                                appPasswordCheckBox.Visible = false;
                        }
                        else
                        {
                            appPasswordCheckBox.Visible = false;
                            providerName = StringPool.Table.Get(44802);
                        }
                        return;
                    }
                    else
                      if (providerIndex == 2)
                    {
                        providerIndex = 41;
                        firstOptionLabel.Visible = false;
                        optionsLabel.Visible = false;
                        firstOptionCheckBox.Visible = false;
                        secondOptionCheckBox.Visible = false;
                        appPasswordLabel.Text = StringPool.Table.Get(44825);
                        extraTextBox.Visible = true;
                        extraTextBox.Text = string.Empty;
                        extraHintLabel.Visible = false;
                        browseButton.Visible = false;
                        userLabel.Text = StringPool.Table.Get(44969);
                        passwordLabel.Text = StringPool.Table.Get(45006);
                        extraFieldLabel.Text = StringPool.Table.Get(45043);
                        providerName = StringPool.Table.Get(40013);
                        if (isFullVersion)
                        {
                            appPasswordCheckBox.Text = StringPool.Table.Get(10636);
                            appPasswordCheckBox.Visible = true;
                            if (!appPasswordCheckBox.Checked)
                                return;
                            else
                            {
                                appPasswordLabel.Visible = true;
                                appPasswordLink.Visible = true;
                            }
                        }
                        else
                            appPasswordCheckBox.Visible = false;

                        return;
                    }
                    return;
                }
                else
                  if (editionName == StringPool.Table.Get(1974))
                {
                    if (providerIndex == 0)
                    {
                        providerIndex = 9;
                        serverTextBox.Text = StringPool.Table.Get(45070);
                        providerName = StringPool.Table.Get(45111);
                        serverAlias = StringPool.Table.Get(45130);
                        return;
                    }
                    else if (providerIndex == 1)
                    {
                        providerIndex = 5;
                        firstOptionLabel.Visible = false;
                        optionsLabel.Visible = false;
                        firstOptionCheckBox.Visible = false;
                        secondOptionCheckBox.Visible = false;
                        if (providerIndex == 5)
                        {
                            appPasswordLabel.Text = StringPool.Table.Get(10441);
                            providerName = StringPool.Table.Get(32706);
                            if (isFullVersion)
                            {
                                appPasswordCheckBox.Text = StringPool.Table.Get(10636);
                                appPasswordCheckBox.Visible = true;
                                if (!appPasswordCheckBox.Checked)
                                    return;
                                else
                                {
                                    appPasswordLabel.Visible = true;
                                    appPasswordLink.Visible = true;
                                }
                            }
                            else
                                appPasswordCheckBox.Visible = false;
                        }
                        else
                        {
                            appPasswordCheckBox.Visible = false;
                            providerName = StringPool.Table.Get(44802);
                        }
                        return;
                    }
                    else
                      if (providerIndex == 2)
                    {
                        providerIndex = 41;
                        firstOptionLabel.Visible = false;
                        optionsLabel.Visible = false;
                        firstOptionCheckBox.Visible = false;
                        secondOptionCheckBox.Visible = false;
                        appPasswordLabel.Text = StringPool.Table.Get(44825);
                        extraTextBox.Visible = true;
                        extraTextBox.Text = string.Empty;
                        extraHintLabel.Visible = false;
                        browseButton.Visible = false;
                        userLabel.Text = StringPool.Table.Get(44969);
                        passwordLabel.Text = StringPool.Table.Get(45006);
                        extraFieldLabel.Text = StringPool.Table.Get(45043);
                        serverTextBox.Text = StringPool.Table.Get(45159);
                        providerName = StringPool.Table.Get(40013);
                        if (isFullVersion)
                        {
                            appPasswordCheckBox.Text = StringPool.Table.Get(10636);
                            appPasswordCheckBox.Visible = true;
                            if (!appPasswordCheckBox.Checked)
                                return;
                            else
                            {
                                appPasswordLabel.Visible = true;
                                appPasswordLink.Visible = true;
                            }
                        }
                        else
                            appPasswordCheckBox.Visible = false;

                        return;
                    }
                    return;
                }

            if (providerIndex == 0 || providerIndex == 1)
            {
                serverTextBox.Text = StringPool.Table.Get(41033);
                providerName = StringPool.Table.Get(45198);
                serverAlias = StringPool.Table.Get(42903);
                return;
            }
            else if (providerIndex == 2)
            {
                serverTextBox.Text = StringPool.Table.Get(41101);
                providerName = StringPool.Table.Get(45209);
                serverAlias = StringPool.Table.Get(42945);
                return;
            }
            else
            if (providerIndex == 3 || providerIndex == 4)
            {
                serverTextBox.Text = StringPool.Table.Get(41062);
                providerName = StringPool.Table.Get(45230);
                serverAlias = StringPool.Table.Get(42924);
                infoLabel.Text = StringPool.Table.Get(45249);
                noteLabel.Visible = true;
                noteLabel.Text = StringPool.Table.Get(45356);
                userLabel.Text = StringPool.Table.Get(45546);
                passwordLabel.Text = StringPool.Table.Get(45591);
                return;
            }
            else
            if (providerIndex == 5 || providerIndex == 6)
            {
                firstOptionLabel.Visible = false;
                optionsLabel.Visible = false;
                firstOptionCheckBox.Visible = false;
                secondOptionCheckBox.Visible = false;
                if (providerIndex == 5)
                {
                    appPasswordLabel.Text = StringPool.Table.Get(10441);
                    providerName = StringPool.Table.Get(32706);
                    if (isFullVersion)
                    {
                        appPasswordCheckBox.Text = StringPool.Table.Get(10636);
                        appPasswordCheckBox.Visible = true;
                        if (!appPasswordCheckBox.Checked)
                            return;
                        else
                        {
                            appPasswordLabel.Visible = true;
                            appPasswordLink.Visible = true;
                        }
                    }
                    else
                        appPasswordCheckBox.Visible = false;
                }
                else
                {
                    appPasswordCheckBox.Visible = false;
                    providerName = StringPool.Table.Get(44802);
                }
                return;
            }
            else
            if (providerIndex == 7)
            {
                providerName = StringPool.Table.Get(44787);
                return;
            }
            else
            if (providerIndex == 8)
            {
                providerName = StringPool.Table.Get(45620);
                return;
            }
            else
            if (providerIndex == 9)
            {
                serverTextBox.Text = StringPool.Table.Get(45070);
                providerName = StringPool.Table.Get(45111);
                serverAlias = StringPool.Table.Get(45130);
                return;
            }
            else
            if (providerIndex == 10)
            {
                serverTextBox.Text = StringPool.Table.Get(45637);
                providerName = StringPool.Table.Get(45662);
                serverAlias = StringPool.Table.Get(45669);
                return;
            }
            else
            if (providerIndex == 11)
            {
                serverTextBox.Text = "";
                providerName = StringPool.Table.Get(45686);
                serverAlias = "";
                return;
            }
            else
            if (providerIndex == 12)
            {
                serverTextBox.Text = StringPool.Table.Get(45705);
                providerName = StringPool.Table.Get(45738);
                serverAlias = StringPool.Table.Get(45753);
                return;
            }
            else
            if (providerIndex == 13)
            {
                serverTextBox.Text = StringPool.Table.Get(45778);
                providerName = StringPool.Table.Get(45803);
                serverAlias = StringPool.Table.Get(45810);
                return;
            }
            else
            if (providerIndex == 14)
            {
                serverTextBox.Text = StringPool.Table.Get(45827);
                providerName = StringPool.Table.Get(45858);
                serverAlias = StringPool.Table.Get(45871);
                infoLabel.Text = StringPool.Table.Get(45894);
                noteLabel.Visible = true;
                noteLabel.Text = StringPool.Table.Get(45356);
                userLabel.Text = StringPool.Table.Get(45546);
                passwordLabel.Text = StringPool.Table.Get(45591);
                return;
            }
            else
            if (providerIndex == 15)
            {
                serverAlias = string.Empty;
                extraTextBox.Visible = true;
                extraHintLabel.Visible = true;
                browseButton.Visible = true;
                extraFieldLabel.Text = StringPool.Table.Get(9741);
                extraTextBox.Text = string.Empty;
                providerName = StringPool.Table.Get(46003);
                return;
            }
            else
            if (providerIndex == 16)
            {
                serverAlias = string.Empty;
                extraTextBox.Visible = true;
                extraHintLabel.Visible = true;
                browseButton.Visible = true;
                extraFieldLabel.Text = StringPool.Table.Get(9741);
                extraTextBox.Text = string.Empty;
                providerName = StringPool.Table.Get(9478);
                if (isEditionBuild)
                {
                    if (editionName == StringPool.Table.Get(19742))
                    {
                        extraFieldLabel.Text = StringPool.Table.Get(19794);
                        providerName = StringPool.Table.Get(46018);
                    }
                }
                return;
            }
            else
            if (providerIndex == 17 || providerIndex == 28 || providerIndex == 29 || providerIndex == 30 || providerIndex == 31 || providerIndex == 32)
            {
                serverTextBox.Text = StringPool.Table.Get(46047);
                if (providerIndex == 17)
                    providerName = StringPool.Table.Get(46074);
                else
                if (providerIndex == 28)
                    providerName = StringPool.Table.Get(46091);
                else
                if (providerIndex == 29)
                    providerName = StringPool.Table.Get(46106);
                else
                if (providerIndex == 30)
                    providerName = StringPool.Table.Get(46123);
                else
                if (providerIndex == 31)
                    providerName = StringPool.Table.Get(46142);
                else
                if (providerIndex == 32)
                    providerName = StringPool.Table.Get(46159);
                serverAlias = StringPool.Table.Get(46180);
                return;
            }
            else
            if (providerIndex == 18)
            {
                serverTextBox.Text = StringPool.Table.Get(46199);
                providerName = StringPool.Table.Get(46224);
                serverAlias = StringPool.Table.Get(46239);
                return;
            }
            else
            if (providerIndex == 19)
            {
                serverTextBox.Text = StringPool.Table.Get(46256);
                providerName = StringPool.Table.Get(46289);
                serverAlias = StringPool.Table.Get(46302);
                appPasswordCheckBox.Visible = false;
                return;
            }
            else
            if (providerIndex == 20)
            {
                serverTextBox.Text = StringPool.Table.Get(46325);
                providerName = StringPool.Table.Get(46350);
                serverAlias = StringPool.Table.Get(46359);
                return;
            }
            else
            if (providerIndex == 21)
            {
                serverTextBox.Text = StringPool.Table.Get(46376);
                providerName = StringPool.Table.Get(46399);
                serverAlias = StringPool.Table.Get(46412);
                return;
            }
            else
            if (providerIndex == 22)
            {
                serverTextBox.Text = StringPool.Table.Get(46427);
                providerName = StringPool.Table.Get(46458);
                serverAlias = StringPool.Table.Get(46465);
                return;
            }
            else
            if (providerIndex == 23)
            {
                serverTextBox.Text = StringPool.Table.Get(46488);
                providerName = StringPool.Table.Get(46517);
                serverAlias = StringPool.Table.Get(46528);
                return;
            }
            else
            if (providerIndex == 24)
            {
                serverTextBox.Text = StringPool.Table.Get(46549);
                providerName = StringPool.Table.Get(46576);
                serverAlias = StringPool.Table.Get(46585);
                return;
            }
            else
            if (providerIndex == 25)
            {
                serverTextBox.Text = StringPool.Table.Get(46604);
                providerName = StringPool.Table.Get(46643);
                serverAlias = StringPool.Table.Get(46664);
                return;
            }
            else
            if (providerIndex == 26)
            {
                serverTextBox.Text = StringPool.Table.Get(46695);
                providerName = StringPool.Table.Get(46720);
                serverAlias = StringPool.Table.Get(46727);
                return;
            }
            else
            if (providerIndex == 27)
            {
                serverTextBox.Text = StringPool.Table.Get(46744);
                providerName = StringPool.Table.Get(46769);
                serverAlias = StringPool.Table.Get(46776);
                return;
            }
            else
                if (providerIndex == 33 || providerIndex == 34 || providerIndex == 35 || providerIndex == 36 || providerIndex == 37)
            {
                serverTextBox.Text = "";
                if (providerIndex == 33)
                    providerName = StringPool.Table.Get(46793);
                else
                if (providerIndex == 34)
                {
                    providerName = StringPool.Table.Get(46810);
                    serverTextBox.Text = StringPool.Table.Get(46829);
                    extraTextBox.Visible = true;
                }
                else
                if (providerIndex == 35)
                    providerName = StringPool.Table.Get(46876);
                else
                if (providerIndex == 36)
                    providerName = StringPool.Table.Get(46895);
                else
                if (providerIndex == 37)
                    providerName = StringPool.Table.Get(46916);
                serverAlias = "";
                return;
            }
            else
            if (providerIndex == 38)
            {
                serverTextBox.Text = StringPool.Table.Get(46939);
                providerName = StringPool.Table.Get(46964);
                serverAlias = StringPool.Table.Get(46973);
                return;
            }
            else
            if (providerIndex == 39)
            {
                serverTextBox.Text = StringPool.Table.Get(46986);
                providerName = StringPool.Table.Get(47013);
                serverAlias = StringPool.Table.Get(47030);
                return;
            }
            else
            if (providerIndex == 40)
            {
                providerName = StringPool.Table.Get(47049);
                serverAlias = "";
                return;
            }
            else
            if (providerIndex == 41)
            {
                firstOptionLabel.Visible = false;
                optionsLabel.Visible = false;
                firstOptionCheckBox.Visible = false;
                secondOptionCheckBox.Visible = false;
                appPasswordLabel.Text = StringPool.Table.Get(44825);
                extraTextBox.Visible = true;
                extraTextBox.Text = string.Empty;
                extraHintLabel.Visible = false;
                browseButton.Visible = false;
                userLabel.Text = StringPool.Table.Get(44969);
                passwordLabel.Text = StringPool.Table.Get(45006);
                extraFieldLabel.Text = StringPool.Table.Get(45043);
                providerName = StringPool.Table.Get(40013);
                if (isFullVersion)
                {
                    appPasswordCheckBox.Text = StringPool.Table.Get(10636);
                    appPasswordCheckBox.Visible = true;
                    if (!appPasswordCheckBox.Checked)
                        return;
                    else
                    {
                        appPasswordLabel.Visible = true;
                        appPasswordLink.Visible = true;
                    }
                }
                else
                    appPasswordCheckBox.Visible = false;
                return;
            }
            else
            if (providerIndex == 42)
            {
                serverTextBox.Text = StringPool.Table.Get(45778);
                providerName = StringPool.Table.Get(47066);
                serverAlias = StringPool.Table.Get(47081);
                return;
            }
            else
            if (providerIndex == 43)
            {
                serverTextBox.Text = StringPool.Table.Get(41062);
                providerName = StringPool.Table.Get(47066);
                serverAlias = StringPool.Table.Get(47081);
                return;
            }
            else
            if (providerIndex == 44)
            {
                serverTextBox.Text = StringPool.Table.Get(45778);
                providerName = StringPool.Table.Get(47106);
                serverAlias = StringPool.Table.Get(47113);
                return;
            }
            else
            if (providerIndex == 45)
            {
                serverTextBox.Text = StringPool.Table.Get(47130);
                providerName = StringPool.Table.Get(47165);
                serverAlias = StringPool.Table.Get(47081);
                return;
            }
            else
            if (providerIndex == 46)
            {
                serverTextBox.Text = StringPool.Table.Get(47174);
                providerName = StringPool.Table.Get(47199);
                serverAlias = StringPool.Table.Get(47208);
                return;
            }
            else
            if (providerIndex == 47)
            {
                serverTextBox.Text = StringPool.Table.Get(47225);
                providerName = StringPool.Table.Get(47254);
                serverAlias = StringPool.Table.Get(47265);
                return;
            }
            else
            if (providerIndex == 48)
            {
                serverTextBox.Text = StringPool.Table.Get(47286);
                providerName = StringPool.Table.Get(47311);
                serverAlias = StringPool.Table.Get(47318);
                return;
            }
            else
            if (providerIndex == 49)
            {
                serverTextBox.Text = StringPool.Table.Get(47335);
                providerName = StringPool.Table.Get(47376);
                serverAlias = StringPool.Table.Get(47399);
                return;
            }
            else
            if (providerIndex == 50)
            {
                serverTextBox.Text = StringPool.Table.Get(47432);
                providerName = StringPool.Table.Get(47469);
                serverAlias = StringPool.Table.Get(47484);
                return;
            }
            else
            if (providerIndex == 51)
            {
                serverTextBox.Text = StringPool.Table.Get(41062);
                providerName = StringPool.Table.Get(47509);
                serverAlias = StringPool.Table.Get(47522);
                return;
            }
            else
            if (providerIndex == 52)
            {
                serverTextBox.Text = StringPool.Table.Get(47545);
                providerName = StringPool.Table.Get(47584);
                serverAlias = StringPool.Table.Get(47605);
                return;
            }
            else
            if (providerIndex == 53)
            {
                serverTextBox.Text = StringPool.Table.Get(47636);
                providerName = StringPool.Table.Get(47671);
                serverAlias = StringPool.Table.Get(47690);
                return;
            }
            else
            if (providerIndex == 54)
            {
                serverTextBox.Text = StringPool.Table.Get(47717);
                providerName = StringPool.Table.Get(47746);
                serverAlias = StringPool.Table.Get(47753);
                return;
            }
            else
            if (providerIndex == 55)
            {
                serverTextBox.Text = StringPool.Table.Get(47774);
                providerName = StringPool.Table.Get(47811);
                serverAlias = StringPool.Table.Get(47826);
                return;
            }
            else
            if (providerIndex == 56)
            {
                serverTextBox.Text = StringPool.Table.Get(47855);
                providerName = StringPool.Table.Get(47884);
                serverAlias = StringPool.Table.Get(47903);
                return;
            }
            else
            if (providerIndex == 57)
            {
                serverTextBox.Text = StringPool.Table.Get(47924);
                providerName = StringPool.Table.Get(47955);
                serverAlias = StringPool.Table.Get(47970);
                return;
            }
            else
            if (providerIndex == 58)
            {
                serverTextBox.Text = StringPool.Table.Get(47993);
                providerName = StringPool.Table.Get(48030);
                serverAlias = StringPool.Table.Get(48051);
                return;
            }
            else
            if (providerIndex == 59)
            {
                serverTextBox.Text = StringPool.Table.Get(48072);
                providerName = StringPool.Table.Get(48109);
                serverAlias = StringPool.Table.Get(48124);
                return;
            }
            else
            if (providerIndex == 60)
            {
                serverTextBox.Text = StringPool.Table.Get(48141);
                providerName = StringPool.Table.Get(48174);
                serverAlias = StringPool.Table.Get(48193);
                return;
            }
            else
            if (providerIndex == 61)
            {
                serverTextBox.Text = StringPool.Table.Get(48218);
                providerName = StringPool.Table.Get(48251);
                serverAlias = StringPool.Table.Get(48282);
                return;
            }
            else
            if (providerIndex == 62)
            {
                serverTextBox.Text = StringPool.Table.Get(48305);
                providerName = StringPool.Table.Get(48350);
                serverAlias = StringPool.Table.Get(48375);
                return;
            }
            else
            if (providerIndex == 63)
            {
                serverTextBox.Text = StringPool.Table.Get(48400);
                providerName = StringPool.Table.Get(48431);
                serverAlias = StringPool.Table.Get(48446);
                return;
            }
            else
            if (providerIndex == 64)
            {
                serverTextBox.Text = StringPool.Table.Get(48469);
                providerName = StringPool.Table.Get(48500);
                serverAlias = StringPool.Table.Get(48515);
                return;
            }
            else
            if (providerIndex == 65)
            {
                serverTextBox.Text = StringPool.Table.Get(48538);
                providerName = StringPool.Table.Get(48579);
                serverAlias = StringPool.Table.Get(48604);
                return;
            }
            else
            if (providerIndex == 66)
            {
                serverTextBox.Text = StringPool.Table.Get(48637);
                providerName = StringPool.Table.Get(48668);
                serverAlias = StringPool.Table.Get(48691);
                return;
            }
            else
            if (providerIndex == 67)
            {
                serverTextBox.Text = StringPool.Table.Get(48714);
                providerName = StringPool.Table.Get(48753);
                serverAlias = StringPool.Table.Get(48766);
                return;
            }
            else
            if (providerIndex == 68)
            {
                serverTextBox.Text = StringPool.Table.Get(48714);
                providerName = StringPool.Table.Get(48797);
                serverAlias = StringPool.Table.Get(48818);
                return;
            }
            else
            if (providerIndex == 69)
            {
                serverTextBox.Text = StringPool.Table.Get(48714);
                providerName = StringPool.Table.Get(48841);
                serverAlias = StringPool.Table.Get(48872);
                return;
            }
            else
            if (providerIndex == 70)
            {
                serverTextBox.Text = StringPool.Table.Get(48913);
                providerName = StringPool.Table.Get(48948);
                serverAlias = StringPool.Table.Get(48965);
                return;
            }
            else
            if (providerIndex == 71)
            {
                serverTextBox.Text = "";
                providerName = StringPool.Table.Get(48992);
                serverAlias = "";
                return;
            }
            else
            if (providerIndex == 72)
            {
                serverTextBox.Text = StringPool.Table.Get(49007);
                providerName = StringPool.Table.Get(49030);
                serverAlias = StringPool.Table.Get(49043);
                return;
            }
            else
            if (providerIndex == 73)
            {
                serverTextBox.Text = "";
                providerName = StringPool.Table.Get(49058);
                serverAlias = "";
                return;
            }
            else
            if (providerIndex == 74)
            {
                appPasswordCheckBox.Visible = false;
                providerName = StringPool.Table.Get(40212);
                return;
            }
            else
            if (providerIndex == 75)
            {
                firstOptionLabel.Visible = false;
                optionsLabel.Visible = false;
                firstOptionCheckBox.Visible = false;
                secondOptionCheckBox.Visible = false;
                appPasswordLabel.Text = StringPool.Table.Get(44825);
                extraTextBox.Visible = true;
                extraTextBox.Text = string.Empty;
                extraHintLabel.Visible = false;
                browseButton.Visible = false;
                userLabel.Text = StringPool.Table.Get(49071);
                passwordLabel.Text = StringPool.Table.Get(45006);
                extraFieldLabel.Text = StringPool.Table.Get(45043);
                providerName = StringPool.Table.Get(40013);
                if (isFullVersion)
                {
                    appPasswordCheckBox.Text = StringPool.Table.Get(10636);
                    appPasswordCheckBox.Visible = true;
                    if (!appPasswordCheckBox.Checked)
                        return;
                    else
                    {
                        appPasswordLabel.Visible = true;
                        appPasswordLink.Visible = true;
                    }
                }
                else
                    appPasswordCheckBox.Visible = false;
                return;
            }
            else
            if (providerIndex == 76)
            {
                serverTextBox.Text = "";
                providerName = StringPool.Table.Get(44732);
                serverAlias = "";
                return;
            }
            else
            if (providerIndex == 77)
            {
                serverTextBox.Text = "";
                providerName = StringPool.Table.Get(44762);
                serverAlias = "";
                return;
            }
            else
            if (providerIndex == 78)
            {
                serverTextBox.Text = StringPool.Table.Get(49118);
                providerName = StringPool.Table.Get(49149);
                serverAlias = StringPool.Table.Get(49158);
                return;
            }
            else
            if (providerIndex == 79)
            {
                serverTextBox.Text = "";
                providerName = StringPool.Table.Get(44751);
                serverAlias = "";
                return;
            }
            else
            if (providerIndex == 80)
            {
                serverAlias = string.Empty;
                extraTextBox.Visible = true;
                extraHintLabel.Visible = true;
                browseButton.Visible = true;
                extraFieldLabel.Text = StringPool.Table.Get(9741);
                extraTextBox.Text = string.Empty;
                providerName = StringPool.Table.Get(49181);
                return;
            }
            else
            if (providerIndex == 81)
            {
                serverAlias = string.Empty;
                extraTextBox.Visible = true;
                extraHintLabel.Visible = true;
                browseButton.Visible = true;
                extraFieldLabel.Text = StringPool.Table.Get(9741);
                extraTextBox.Text = string.Empty;
                providerName = StringPool.Table.Get(49200);
                return;
            }
            else
            if (providerIndex == 82)
            {
                serverAlias = string.Empty;
                extraTextBox.Visible = true;
                extraHintLabel.Visible = true;
                browseButton.Visible = true;
                userLabel.Text = StringPool.Table.Get(49211);
                extraFieldLabel.Text = StringPool.Table.Get(49240);
                extraTextBox.Text = string.Empty;
                providerName = StringPool.Table.Get(49265);
                return;
            }
            else
            if (providerIndex == 83)
            {
                serverTextBox.Text = "";
                providerName = StringPool.Table.Get(49276);
                serverAlias = "";
                port = 143;
                return;
            }
            else
            if (providerIndex == 84)
            {
                serverTextBox.Text = "";
                providerName = StringPool.Table.Get(49289);
                serverAlias = "";
                port = 143;
                return;
            }
            else
            if (providerIndex == 85)
            {
                serverTextBox.Text = StringPool.Table.Get(49312);
                providerName = StringPool.Table.Get(49345);
                serverAlias = StringPool.Table.Get(49360);
                return;
            }
            else
            if (providerIndex == 86)
            {
                serverTextBox.Text = StringPool.Table.Get(49385);
                providerName = StringPool.Table.Get(49422);
                serverAlias = StringPool.Table.Get(49433);
                return;
            }
            else
            if (providerIndex == 87)
            {
                serverTextBox.Text = StringPool.Table.Get(49452);
                providerName = StringPool.Table.Get(49479);
                serverAlias = StringPool.Table.Get(49490);
                return;
            }
            else
            if (providerIndex == 88)
            {
                serverTextBox.Text = StringPool.Table.Get(49509);
                providerName = StringPool.Table.Get(49552);
                serverAlias = "";
                return;
            }
            else
            if (providerIndex == 89)
            {
                serverTextBox.Text = "";
                providerName = StringPool.Table.Get(49571);
                serverAlias = "";
                return;
            }
            else
            if (providerIndex == 90)
            {
                firstOptionLabel.Visible = false;
                optionsLabel.Visible = false;
                firstOptionCheckBox.Visible = false;
                secondOptionCheckBox.Visible = false;
                appPasswordLabel.Text = StringPool.Table.Get(44825);
                extraTextBox.Visible = true;
                extraTextBox.Text = string.Empty;
                extraHintLabel.Visible = false;
                browseButton.Visible = false;
                userLabel.Text = StringPool.Table.Get(44969);
                passwordLabel.Text = StringPool.Table.Get(45006);
                extraFieldLabel.Text = StringPool.Table.Get(45043);
                providerName = StringPool.Table.Get(49606);
                appPasswordLabel.Visible = false;
                appPasswordLink.Visible = false;
                appPasswordCheckBox.Visible = false;
                return;
            }
        }
    }
}
