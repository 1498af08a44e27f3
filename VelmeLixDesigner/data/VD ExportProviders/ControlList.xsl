<?xml version="1.0" encoding="utf-8"?>
<!-- Export provider: lists the window and every control of a skin with its position and size. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" indent="yes"/>
  <xsl:template match="/*">
    <ControlList skin="{name()}" size="{MainWindow/@size}">
      <xsl:for-each select="descendant::Control | descendant::Button | descendant::Panel">
        <Control id="{@id}" left="{Position[@id='Left']}" top="{Position[@id='Top']}" width="{Size[@id='Width']}" height="{Size[@id='Height']}"/>
      </xsl:for-each>
    </ControlList>
  </xsl:template>
</xsl:stylesheet>
