using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GeocodeUserModify
{
    partial class ModifyInput
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.completeButton = new System.Windows.Forms.Button();
            this.addressEditText = new System.Windows.Forms.TextBox();
            this.cityEditText = new System.Windows.Forms.TextBox();
            this.addressNewLabel = new System.Windows.Forms.Label();
            this.cityNewLabel = new System.Windows.Forms.Label();
            this.currRecordLabel = new System.Windows.Forms.Label();
            this.recordNumberInfoLabel = new System.Windows.Forms.Label();
            this.revertAddressButton = new System.Windows.Forms.Button();
            this.nextAddressButton = new System.Windows.Forms.Button();
            this.testGecodeAddressButton = new System.Windows.Forms.Button();
            this.stateNewLabel = new System.Windows.Forms.Label();
            this.stateEditText = new System.Windows.Forms.TextBox();
            this.postcodeNewLabel = new System.Windows.Forms.Label();
            this.postcodeEditText = new System.Windows.Forms.TextBox();
            this.outputGroupBox = new System.Windows.Forms.GroupBox();
            this.geocodeResultListBox = new System.Windows.Forms.ListBox();
            this.acceptButton = new System.Windows.Forms.Button();
            this.matchStatusLabel = new System.Windows.Forms.Label();
            this.prevAddressButton = new System.Windows.Forms.Button();
            this.inputGroupBox = new System.Windows.Forms.GroupBox();
            this.originalAddGroupBox = new System.Windows.Forms.GroupBox();
            this.originalPostcodeText = new System.Windows.Forms.TextBox();
            this.addressOrigLabel = new System.Windows.Forms.Label();
            this.originalStateText = new System.Windows.Forms.TextBox();
            this.cityOrigLabel = new System.Windows.Forms.Label();
            this.postcodeOrigLabel = new System.Windows.Forms.Label();
            this.stateOrigLabel = new System.Windows.Forms.Label();
            this.originalAddText = new System.Windows.Forms.TextBox();
            this.originalCityText = new System.Windows.Forms.TextBox();
            this.outputGroupBox.SuspendLayout();
            this.inputGroupBox.SuspendLayout();
            this.originalAddGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // completeButton
            // 
            this.completeButton.Location = new System.Drawing.Point(345, 489);
            this.completeButton.Name = "completeButton";
            this.completeButton.Size = new System.Drawing.Size(85, 23);
            this.completeButton.TabIndex = 10;
            this.completeButton.Text = "Finished";
            this.completeButton.UseVisualStyleBackColor = true;
            this.completeButton.Click += new System.EventHandler(this.completeButton_Click);
            // 
            // addressEditText
            // 
            this.addressEditText.Location = new System.Drawing.Point(12, 41);
            this.addressEditText.Name = "addressEditText";
            this.addressEditText.Size = new System.Drawing.Size(383, 20);
            this.addressEditText.TabIndex = 1;
            // 
            // cityEditText
            // 
            this.cityEditText.Location = new System.Drawing.Point(12, 93);
            this.cityEditText.Name = "cityEditText";
            this.cityEditText.Size = new System.Drawing.Size(260, 20);
            this.cityEditText.TabIndex = 2;
            // 
            // addressNewLabel
            // 
            this.addressNewLabel.AutoSize = true;
            this.addressNewLabel.Location = new System.Drawing.Point(9, 24);
            this.addressNewLabel.Name = "addressNewLabel";
            this.addressNewLabel.Size = new System.Drawing.Size(142, 13);
            this.addressNewLabel.TabIndex = 22;
            this.addressNewLabel.Text = "Street Address (or First Line):";
            // 
            // cityNewLabel
            // 
            this.cityNewLabel.AutoSize = true;
            this.cityNewLabel.Location = new System.Drawing.Point(9, 75);
            this.cityNewLabel.Name = "cityNewLabel";
            this.cityNewLabel.Size = new System.Drawing.Size(91, 13);
            this.cityNewLabel.TabIndex = 23;
            this.cityNewLabel.Text = "City (or Last Line):";
            // 
            // currRecordLabel
            // 
            this.currRecordLabel.AutoSize = true;
            this.currRecordLabel.Location = new System.Drawing.Point(25, 466);
            this.currRecordLabel.Name = "currRecordLabel";
            this.currRecordLabel.Size = new System.Drawing.Size(82, 13);
            this.currRecordLabel.TabIndex = 17;
            this.currRecordLabel.Text = "Current Record:";
            // 
            // recordNumberInfoLabel
            // 
            this.recordNumberInfoLabel.AutoSize = true;
            this.recordNumberInfoLabel.Location = new System.Drawing.Point(106, 466);
            this.recordNumberInfoLabel.Name = "recordNumberInfoLabel";
            this.recordNumberInfoLabel.Size = new System.Drawing.Size(243, 13);
            this.recordNumberInfoLabel.TabIndex = 18;
            this.recordNumberInfoLabel.Text = "Number records   out of total records total records.";
            // 
            // revertAddressButton
            // 
            this.revertAddressButton.Location = new System.Drawing.Point(221, 123);
            this.revertAddressButton.Name = "revertAddressButton";
            this.revertAddressButton.Size = new System.Drawing.Size(85, 23);
            this.revertAddressButton.TabIndex = 9;
            this.revertAddressButton.Text = "Revert";
            this.revertAddressButton.UseVisualStyleBackColor = true;
            this.revertAddressButton.Click += new System.EventHandler(this.revertAddressButton_Click);
            // 
            // nextAddressButton
            // 
            this.nextAddressButton.Location = new System.Drawing.Point(118, 489);
            this.nextAddressButton.Name = "nextAddressButton";
            this.nextAddressButton.Size = new System.Drawing.Size(85, 23);
            this.nextAddressButton.TabIndex = 7;
            this.nextAddressButton.Text = "Next Record";
            this.nextAddressButton.UseVisualStyleBackColor = true;
            this.nextAddressButton.Click += new System.EventHandler(this.nextAddressButton_Click);
            // 
            // testGecodeAddressButton
            // 
            this.testGecodeAddressButton.Location = new System.Drawing.Point(312, 123);
            this.testGecodeAddressButton.Name = "testGecodeAddressButton";
            this.testGecodeAddressButton.Size = new System.Drawing.Size(85, 23);
            this.testGecodeAddressButton.TabIndex = 5;
            this.testGecodeAddressButton.Text = "Geocode";
            this.testGecodeAddressButton.UseVisualStyleBackColor = true;
            this.testGecodeAddressButton.Click += new System.EventHandler(this.testGecodeAddressButton_Click);
            // 
            // stateNewLabel
            // 
            this.stateNewLabel.AutoSize = true;
            this.stateNewLabel.Location = new System.Drawing.Point(275, 75);
            this.stateNewLabel.Name = "stateNewLabel";
            this.stateNewLabel.Size = new System.Drawing.Size(35, 13);
            this.stateNewLabel.TabIndex = 24;
            this.stateNewLabel.Text = "State:";
            // 
            // stateEditText
            // 
            this.stateEditText.Location = new System.Drawing.Point(278, 93);
            this.stateEditText.Name = "stateEditText";
            this.stateEditText.Size = new System.Drawing.Size(47, 20);
            this.stateEditText.TabIndex = 3;
            // 
            // postcodeNewLabel
            // 
            this.postcodeNewLabel.AutoSize = true;
            this.postcodeNewLabel.Location = new System.Drawing.Point(334, 75);
            this.postcodeNewLabel.Name = "postcodeNewLabel";
            this.postcodeNewLabel.Size = new System.Drawing.Size(55, 13);
            this.postcodeNewLabel.TabIndex = 25;
            this.postcodeNewLabel.Text = "Postcode:";
            // 
            // postcodeEditText
            // 
            this.postcodeEditText.Location = new System.Drawing.Point(337, 93);
            this.postcodeEditText.Name = "postcodeEditText";
            this.postcodeEditText.Size = new System.Drawing.Size(58, 20);
            this.postcodeEditText.TabIndex = 4;
            // 
            // outputGroupBox
            // 
            this.outputGroupBox.Controls.Add(this.geocodeResultListBox);
            this.outputGroupBox.Controls.Add(this.acceptButton);
            this.outputGroupBox.Controls.Add(this.matchStatusLabel);
            this.outputGroupBox.Location = new System.Drawing.Point(26, 301);
            this.outputGroupBox.Name = "outputGroupBox";
            this.outputGroupBox.Size = new System.Drawing.Size(404, 157);
            this.outputGroupBox.TabIndex = 32;
            this.outputGroupBox.TabStop = false;
            this.outputGroupBox.Text = "Edited Address Output:";
            // 
            // geocodeResultListBox
            // 
            this.geocodeResultListBox.FormattingEnabled = true;
            this.geocodeResultListBox.HorizontalScrollbar = true;
            this.geocodeResultListBox.Location = new System.Drawing.Point(10, 36);
            this.geocodeResultListBox.Name = "geocodeResultListBox";
            this.geocodeResultListBox.Size = new System.Drawing.Size(385, 82);
            this.geocodeResultListBox.TabIndex = 27;
            this.geocodeResultListBox.DoubleClick += new System.EventHandler(this.gecodeResultListBox_DoubleClick);
            this.geocodeResultListBox.SelectedIndexChanged += new System.EventHandler(this.gecodeResultListBox_SelectedIndexChanged);
            // 
            // acceptButton
            // 
            this.acceptButton.Location = new System.Drawing.Point(313, 124);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(85, 23);
            this.acceptButton.TabIndex = 6;
            this.acceptButton.Text = "Accept";
            this.acceptButton.UseVisualStyleBackColor = true;
            this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
            // 
            // matchStatusLabel
            // 
            this.matchStatusLabel.AutoSize = true;
            this.matchStatusLabel.Location = new System.Drawing.Point(7, 19);
            this.matchStatusLabel.Name = "matchStatusLabel";
            this.matchStatusLabel.Size = new System.Drawing.Size(111, 13);
            this.matchStatusLabel.TabIndex = 26;
            this.matchStatusLabel.Text = "Test Geocode Result:";
            // 
            // prevAddressButton
            // 
            this.prevAddressButton.Location = new System.Drawing.Point(25, 489);
            this.prevAddressButton.Name = "prevAddressButton";
            this.prevAddressButton.Size = new System.Drawing.Size(85, 23);
            this.prevAddressButton.TabIndex = 8;
            this.prevAddressButton.Text = "Prev Record";
            this.prevAddressButton.UseVisualStyleBackColor = true;
            this.prevAddressButton.Click += new System.EventHandler(this.prevAddressButton_Click);
            // 
            // inputGroupBox
            // 
            this.inputGroupBox.Controls.Add(this.postcodeEditText);
            this.inputGroupBox.Controls.Add(this.addressNewLabel);
            this.inputGroupBox.Controls.Add(this.stateEditText);
            this.inputGroupBox.Controls.Add(this.testGecodeAddressButton);
            this.inputGroupBox.Controls.Add(this.cityNewLabel);
            this.inputGroupBox.Controls.Add(this.postcodeNewLabel);
            this.inputGroupBox.Controls.Add(this.revertAddressButton);
            this.inputGroupBox.Controls.Add(this.stateNewLabel);
            this.inputGroupBox.Controls.Add(this.addressEditText);
            this.inputGroupBox.Controls.Add(this.cityEditText);
            this.inputGroupBox.Location = new System.Drawing.Point(27, 138);
            this.inputGroupBox.Name = "inputGroupBox";
            this.inputGroupBox.Size = new System.Drawing.Size(403, 157);
            this.inputGroupBox.TabIndex = 0;
            this.inputGroupBox.TabStop = false;
            this.inputGroupBox.Text = "Edit Address:";
            // 
            // originalAddGroupBox
            // 
            this.originalAddGroupBox.Controls.Add(this.originalPostcodeText);
            this.originalAddGroupBox.Controls.Add(this.addressOrigLabel);
            this.originalAddGroupBox.Controls.Add(this.originalStateText);
            this.originalAddGroupBox.Controls.Add(this.cityOrigLabel);
            this.originalAddGroupBox.Controls.Add(this.postcodeOrigLabel);
            this.originalAddGroupBox.Controls.Add(this.stateOrigLabel);
            this.originalAddGroupBox.Controls.Add(this.originalAddText);
            this.originalAddGroupBox.Controls.Add(this.originalCityText);
            this.originalAddGroupBox.Location = new System.Drawing.Point(27, 3);
            this.originalAddGroupBox.Name = "originalAddGroupBox";
            this.originalAddGroupBox.Size = new System.Drawing.Size(403, 126);
            this.originalAddGroupBox.TabIndex = 33;
            this.originalAddGroupBox.TabStop = false;
            this.originalAddGroupBox.Text = "Original Address:";
            // 
            // originalPostcodeText
            // 
            this.originalPostcodeText.Location = new System.Drawing.Point(337, 89);
            this.originalPostcodeText.Name = "originalPostcodeText";
            this.originalPostcodeText.ReadOnly = true;
            this.originalPostcodeText.Size = new System.Drawing.Size(58, 20);
            this.originalPostcodeText.TabIndex = 4;
            // 
            // addressOrigLabel
            // 
            this.addressOrigLabel.AutoSize = true;
            this.addressOrigLabel.Location = new System.Drawing.Point(9, 20);
            this.addressOrigLabel.Name = "addressOrigLabel";
            this.addressOrigLabel.Size = new System.Drawing.Size(142, 13);
            this.addressOrigLabel.TabIndex = 22;
            this.addressOrigLabel.Text = "Street Address (or First Line):";
            // 
            // originalStateText
            // 
            this.originalStateText.Location = new System.Drawing.Point(278, 89);
            this.originalStateText.Name = "originalStateText";
            this.originalStateText.ReadOnly = true;
            this.originalStateText.Size = new System.Drawing.Size(47, 20);
            this.originalStateText.TabIndex = 3;
            // 
            // cityOrigLabel
            // 
            this.cityOrigLabel.AutoSize = true;
            this.cityOrigLabel.Location = new System.Drawing.Point(9, 71);
            this.cityOrigLabel.Name = "cityOrigLabel";
            this.cityOrigLabel.Size = new System.Drawing.Size(91, 13);
            this.cityOrigLabel.TabIndex = 23;
            this.cityOrigLabel.Text = "City (or Last Line):";
            // 
            // postcodeOrigLabel
            // 
            this.postcodeOrigLabel.AutoSize = true;
            this.postcodeOrigLabel.Location = new System.Drawing.Point(334, 71);
            this.postcodeOrigLabel.Name = "postcodeOrigLabel";
            this.postcodeOrigLabel.Size = new System.Drawing.Size(55, 13);
            this.postcodeOrigLabel.TabIndex = 25;
            this.postcodeOrigLabel.Text = "Postcode:";
            // 
            // stateOrigLabel
            // 
            this.stateOrigLabel.AutoSize = true;
            this.stateOrigLabel.Location = new System.Drawing.Point(275, 71);
            this.stateOrigLabel.Name = "stateOrigLabel";
            this.stateOrigLabel.Size = new System.Drawing.Size(35, 13);
            this.stateOrigLabel.TabIndex = 24;
            this.stateOrigLabel.Text = "State:";
            // 
            // originalAddText
            // 
            this.originalAddText.Location = new System.Drawing.Point(12, 37);
            this.originalAddText.Name = "originalAddText";
            this.originalAddText.ReadOnly = true;
            this.originalAddText.Size = new System.Drawing.Size(383, 20);
            this.originalAddText.TabIndex = 1;
            // 
            // originalCityText
            // 
            this.originalCityText.Location = new System.Drawing.Point(12, 89);
            this.originalCityText.Name = "originalCityText";
            this.originalCityText.ReadOnly = true;
            this.originalCityText.Size = new System.Drawing.Size(260, 20);
            this.originalCityText.TabIndex = 2;
            // 
            // ModifyInput
            // 
            this.AcceptButton = this.testGecodeAddressButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(456, 523);
            this.ControlBox = false;
            this.Controls.Add(this.originalAddGroupBox);
            this.Controls.Add(this.prevAddressButton);
            this.Controls.Add(this.outputGroupBox);
            this.Controls.Add(this.nextAddressButton);
            this.Controls.Add(this.recordNumberInfoLabel);
            this.Controls.Add(this.currRecordLabel);
            this.Controls.Add(this.completeButton);
            this.Controls.Add(this.inputGroupBox);
            this.Name = "ModifyInput";
            this.ShowIcon = false;
            this.Text = "Modify Geocode Input";
            this.Shown += new System.EventHandler(this.ModifyInput_Shown);
            this.Load += new System.EventHandler(this.ModifyInput_Load);
            this.outputGroupBox.ResumeLayout(false);
            this.outputGroupBox.PerformLayout();
            this.inputGroupBox.ResumeLayout(false);
            this.inputGroupBox.PerformLayout();
            this.originalAddGroupBox.ResumeLayout(false);
            this.originalAddGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button completeButton;
        private System.Windows.Forms.TextBox addressEditText;
        private System.Windows.Forms.TextBox cityEditText;
        private System.Windows.Forms.Label addressNewLabel;
        private System.Windows.Forms.Label cityNewLabel;
        private System.Windows.Forms.Label currRecordLabel;
        private System.Windows.Forms.Label recordNumberInfoLabel;
        private System.Windows.Forms.Button revertAddressButton;
        private System.Windows.Forms.Button nextAddressButton;
        private System.Windows.Forms.Button testGecodeAddressButton;
        private System.Windows.Forms.Label stateNewLabel;
        private System.Windows.Forms.TextBox stateEditText;
        private System.Windows.Forms.Label postcodeNewLabel;
        private System.Windows.Forms.TextBox postcodeEditText;
        private System.Windows.Forms.GroupBox outputGroupBox;
        private System.Windows.Forms.Label matchStatusLabel;
        private System.Windows.Forms.Button acceptButton;
        private System.Windows.Forms.Button prevAddressButton;
        private System.Windows.Forms.GroupBox inputGroupBox;
        private System.Windows.Forms.GroupBox originalAddGroupBox;
        private System.Windows.Forms.TextBox originalPostcodeText;
        private System.Windows.Forms.Label addressOrigLabel;
        private System.Windows.Forms.TextBox originalStateText;
        private System.Windows.Forms.Label cityOrigLabel;
        private System.Windows.Forms.Label postcodeOrigLabel;
        private System.Windows.Forms.Label stateOrigLabel;
        private System.Windows.Forms.TextBox originalAddText;
        private System.Windows.Forms.TextBox originalCityText;
        private System.Windows.Forms.ListBox geocodeResultListBox;

    }
}
