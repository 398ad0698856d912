using Android.Runtime;
using System;


namespace Org.Apache.Commons.Cli
{
    // Metadata.xml XPath interface reference: path="/api/package[@name='org.apache.commons.cli']/interface[@name='CommandLineParser']"
    [Register ("org/apache/commons/cli/CommandLineParser", "", "Org.Apache.Commons.Cli.ICommandLineParserInvoker")]
    public partial interface ICommandLineParser : IJavaObject
    {
        // Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/interface[@name='CommandLineParser']/method[@name='parse' and count(parameter)=2 and parameter[1][@type='org.apache.commons.cli.Options'] and parameter[2][@type='java.lang.String[]']]"
        [Register ("parse", "(Lorg/apache/commons/cli/Options;[Ljava/lang/String;)Lorg/apache/commons/cli/CommandLine;", "GetParse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_Handler:Org.Apache.Commons.Cli.ICommandLineParserInvoker, OrgApacheCommonsCli")]
        global::Org.Apache.Commons.Cli.CommandLine Parse (global::Org.Apache.Commons.Cli.Options options, string[] arguments);

        // Metadata.xml XPath method reference: path="/api/package[@name='org.apache.commons.cli']/interface[@name='CommandLineParser']/method[@name='parse' and count(parameter)=3 and parameter[1][@type='org.apache.commons.cli.Options'] and parameter[2][@type='java.lang.String[]'] and parameter[3][@type='boolean']]"
        [Register ("parse", "(Lorg/apache/commons/cli/Options;[Ljava/lang/String;Z)Lorg/apache/commons/cli/CommandLine;", "GetParse_Lorg_apache_commons_cli_Options_arrayLjava_lang_String_ZHandler:Org.Apache.Commons.Cli.ICommandLineParserInvoker, OrgApacheCommonsCli")]
        global::Org.Apache.Commons.Cli.CommandLine Parse (global::Org.Apache.Commons.Cli.Options options, string[] arguments, bool stopAtNonOption);
    }
}
